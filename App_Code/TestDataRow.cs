/*
 * Holds one record as an ordered list of name/value pairs that can be read by column name or by
 * position. Rows are filled through Add or the indexer setter. The web service reads them back
 * through Count, GetColumnName and the integer index when it writes XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SRT.Titan.Interop;
/// <summary>
/// Summary description for TestDataRow
/// </summary>
public class TestDataRow : DataRecord
{
    /// <summary>
    /// Insertion order is kept, so a position means the same column for GetColumnName and the
    /// indexer; duplicate names are allowed.
    /// </summary>
    private List<KVP> _map = new List<KVP>();

    public TestDataRow()
    {
    }

    public string GetColumnName(int idx)
    {
        return _map[idx].key;
    }

    #region IDataRecord Members

    public new int Count
    {
        get
        {
            return _map.Count;
        }
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
        throw new Exception("The method or operation is not implemented.");
    }

    #endregion

    public void Add(
        string name,
        object value
        )
    {
        KVP kvp = new KVP();
        kvp.key = name;
        kvp.value = value;
        _map.Add(kvp);
    }

    /// <summary>
    /// A string index returns the value of the first pair with that name, or null if none matches.
    /// Any other index is cast to int and must lie in 0..Count-1. Setting always appends, so
    /// writing "Name" twice keeps both pairs and reads return the first.
    /// </summary>
    public new object this[object Index]
    {
        get
        {
            object o = null;
            if (Index is string)
            {
                string name = (string)Index;
                for (int i = 0; i < _map.Count; i++)
                {
                    if (_map[i].key == name)
                    {
                        o = _map[i].value;
                        break;
                    }
                }
            }
            else
            {
                o = _map[(int)Index].value;
            }
            return o;
        }
        set
        {
            this.Add((string)Index, value);
        }
    }
}
