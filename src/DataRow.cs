/*
 * A dictionary row whose string indexer returns null for an absent column and adds the column on
 * first assignment instead of throwing.
 */
using System.Collections.Generic;

public class DataRow : Dictionary<string,object>
{
    new public object this[string column]
    {
        get
        {
            return ContainsKey(column) ? base[column] : null;
        }
        set
        {
            if (base.ContainsKey(column))
            {
                base[column] = value;
            }
            else
            {
                base.Add(column, value);
            }
        }
    }
}
