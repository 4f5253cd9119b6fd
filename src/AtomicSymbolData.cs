/*
 * Element card data: the symbol, the weight and the name in three scripts as plain properties, on
 * top of ACardData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AtomicSymbolData : ACardData
{
    public AtomicSymbolData()
    {
    }

    public string AtomicSymbol{get;set;}
    
    public string AtomicWeight{get;set;}
    
    public string Japanese{get;set;}
   
    public string English{get;set;}
    
    public string Hiragana{get;set;}
}
