/*
 * Exception that only passes its message to the base Exception.
 */
using System;
using UnityEngine;

public class SqliteException : Exception
{
    public SqliteException(string message) : base(message) { }
}
