/*
 * Caches four branding values read from the server's parameters, keeping separate maps for live
 * and preview values. Get fills a map from the server the first time it finds that map empty, and
 * BlowCache empties a map so the next Get reloads it. Quotes in values are turned into HTML
 * character references before caching.
 */
using System;
using System.Collections.Generic;
using System.Web;

public class SRTBranding
{
    private static Dictionary<string, string> s_PreviewValMap = new Dictionary<string, string>();
    private static Dictionary<string, string> s_ValMap = new Dictionary<string, string>();
    /// <summary>
    /// A single static page instance reaches the server; once its SRTServer resolves, that server
    /// is reused for every later lookup.
    /// </summary>
    private static SRTPage s_page = new SRTPage();

    #region Branding Implementation
    public struct Keys
    {
        public const string Brand_LogoImage = "Brand_LogoImage";
        public const string Brand_Background = "Brand_BackGround";
        public const string Brand_FooterBackground = "Brand_FooterBackGround";
        public const string Brand_LoginDisclaimer = "Brand_LoginDisclaimer";
    }
    public const string DEFAULT = "(DEFAULT)";
    public const string DEFAULT_DISCLAIMER = "";
    public static string Get(string id, string def, bool bPreview)
    {
        try
        {
            // Locking the chosen map also covers the CacheBranding call, which locks the same map
            // again; C# locks are reentrant on one thread.
            Dictionary<string, string> map = (bPreview ? s_PreviewValMap : s_ValMap);
            string val;
            lock (map)
            {
                if (map.Count == 0)
                    SRTBranding.CacheBranding(bPreview);

                // An id other than the four Keys throws here and ends in the catch, which returns
                // def.
                val = map[id];
            }
            // The disclaimer falls back to DEFAULT_DISCLAIMER rather than the caller's def.
            if (val == DEFAULT || val == null || val == "<DEFAULT>")
            {
                if (id == SRTBranding.Keys.Brand_LoginDisclaimer)
                    return SRTBranding.DEFAULT_DISCLAIMER;
                else
                    return def;
            }
            else
                return val;
        }
        catch (Exception e)
        {
          Console.Error.WriteLine("SRTBranding.get failed: " + e.Message);
            return def;
        }
    }
    private SRTBranding() 
    {
    }
    private static string GetServerParam(string id, bool bPreview)
    {
        // Preview values live under the same parameter name with "_PREVIEW" appended.
        if (bPreview)
            id = id + "_PREVIEW";
        string val;
        try
        {
          val = (s_page.SRTServer.Params)[id];
        }
        catch(Exception e)
        {
          Console.Error.WriteLine("SRTBranding.GetServerParam failed: " + e.Message);
            val = DEFAULT;
        }

        if (val != null)
        {
            val = val.Replace("'", "&#39;");
            val = val.Replace("\"", "&#34;");
        }

        return val;
    }
    public static void CacheBranding(bool bPreview)
    {
        try
        {
            Dictionary<string, string> map = (bPreview ? s_PreviewValMap : s_ValMap);
            lock (map)
            {
                // The map is cleared before adding, so repeated calls do not hit duplicate keys.
                map.Clear();
                map.Add(Keys.Brand_LogoImage,           GetServerParam(Keys.Brand_LogoImage, bPreview));
                map.Add(Keys.Brand_Background,          GetServerParam(Keys.Brand_Background, bPreview));
                map.Add(Keys.Brand_LoginDisclaimer,     GetServerParam(Keys.Brand_LoginDisclaimer, bPreview));
                map.Add(Keys.Brand_FooterBackground,    GetServerParam(Keys.Brand_FooterBackground, bPreview));
            }
        }
        catch (Exception e)
        {
          Console.Error.WriteLine("CacheBranding failed: " + e.Message);
        }
    }
    public static void BlowCache(bool bPreview)
    {
        if (bPreview)
            lock (s_PreviewValMap) s_PreviewValMap.Clear();
        else
            lock (s_ValMap) s_ValMap.Clear();
    }
    #endregion
}
