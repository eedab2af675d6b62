/*
 * Names a big-icon bundle "bigicon_" plus the table name, with DefMultiLang's language file name,
 * stored under bigicon and cached.
 */
using UnityEngine;

public class BigIconBundleRequest : BundleRequest
{
    public BigIconBundleRequest(string tableName) : base(string.Format("bigicon_{0}", tableName), DefMultiLang.GetFileNameTCU())
    {

    }

    protected override string SubPath
    {        
        get { return "bigicon"; }
    }

    public override bool InCache
    {
        get { return true; }
    }
}
