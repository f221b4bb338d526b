/*
 * Collects TestDataRow records in insertion order and exposes them by count and position as the
 * table type the web service renders; rows are added only through AddRecord.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SRT.Titan.Interop;
/// <summary>
/// Summary description for TestDataTable
/// </summary>
public class TestDataTable : DataTable
{
    List<TestDataRow> _rows = new List<TestDataRow>();

    public TestDataTable()
    {
    }

    #region IDataTable Members

    public new int Count
    {
        get
        {
            return _rows.Count;
        }
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
        throw new Exception("The method or operation is not implemented.");
    }

    #endregion

    /// <summary>
    /// Returns the stored row itself, so changes made to it show up in later reads.
    /// </summary>
    public new DataRecord this[int Index]
    {
        get
        {
            return _rows[Index];
        }
    }

    public void AddRecord(TestDataRow tdr)
    {
        _rows.Add(tdr);
    }
}
