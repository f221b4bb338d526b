/*
 * Supplies a fixed set of server settings, such as the server name and branding values, through a
 * read-only string indexer. The table is filled once in the constructor and never changes
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SRT.Titan.Interop;

/// <summary>
/// Summary description for TestParams
/// </summary>
public class TestParams : Params, IParams
{
    Dictionary<string, string> _map = null;

    public TestParams()
    {
        _map = new Dictionary<string, string>();
        _map.Add("ServerName", "TestServer");
        _map.Add("AS2Enable", "1");
        _map.Add("AS2PartnerId", "as2@partner.example");
        _map.Add("SSLCertStoreFolder", "C:\\srtMFTSecFiles\\regADSI\\CertStore");
        _map.Add("AS2PartnerCertName", "as2.partner.example");
        _map.Add("Brand_BackGround", "#FFFFFF");
        _map.Add("Brand_BackGround_PREVIEW", "#E8EEF4");
        _map.Add("Brand_FooterBackGround", "(DEFAULT)");
        _map.Add("Brand_FooterBackGround_PREVIEW", "#C0C0C0");
        _map.Add("Brand_LogoImage_PREVIEW", "data:image/gif;base64,R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
        _map.Add("Brand_LoginDisclaimer", "Authorized use only.");
    }

    #region IParams Members

    public new int Count
    {
        get
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    /// <summary>
    /// Index is cast to string before lookup, so it must be a string. An unknown name yields ""
    /// rather than an exception, so callers cannot tell a missing setting from an empty one.
    /// </summary>
    public new string this[object Index]
    {
        get
        {
            if (_map.ContainsKey((string)Index))
            {
                return _map[(string)Index];
            }
            return "";
        }
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
        throw new Exception("The method or operation is not implemented.");
    }

    #endregion
}
