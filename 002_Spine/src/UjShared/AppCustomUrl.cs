/*
 * Captures the URL the app was launched with through a Facebook app-link callback and parses its
 * query string into a key/value map. initialize must be called after the Facebook SDK is
 * initialized. The callback then stores the URL, and _parseUrl matches it against the subclass's
 * scheme list, records the matching scheme and fills the map. Callers read parameters through
 * GetParamByID or appQueryParamMap and can clear them. A separate per-account map keeps the last
 * keyword saved so that a repeat can be detected.
 */
using System;
using System.Collections.Generic;

namespace UjShared
{
	public abstract class AppCustomUrl
	{
        Dictionary<string, string> _queryParamMap; // URL의 파라미터 Map.
        /// <summary>
        /// Holds the last keyword recorded for each account id, one entry per account, overwritten
        /// by SendSuccessDataSave.
        /// </summary>
        Dictionary<uint, string> _accIdAndSchemeKeyword;

        protected abstract List<string> GetAppSchemeList();

        string _launchURL = string.Empty;
        public string launchURL
        {
            get { return this._launchURL; }
            protected set { this._launchURL = value; }
        }

        string _launchScheme = string.Empty;
        public string launchScheme
        {
            get { return this._launchScheme; }
        }

        public AppCustomUrl()
        {
            this._queryParamMap = new Dictionary<string, string>();
            this._accIdAndSchemeKeyword = new Dictionary<uint, string>();
        }

        /// <summary>
        /// Works as an upsert: a second call for the same account replaces the earlier keyword
        /// instead of adding a new entry.
        /// </summary>
        public void SendSuccessDataSave(uint accId, string keyword)
        {
            if (this._accIdAndSchemeKeyword.ContainsKey(accId))
            {
                this._accIdAndSchemeKeyword[accId] = keyword;
            }
            else
            {
                this._accIdAndSchemeKeyword.Add(accId, keyword);
            }
        }

        /// <summary>
        /// True only when this account's saved keyword equals the given keyword exactly and
        /// case-sensitively; an unknown account gives false.
        /// </summary>
        public bool IsRepeatData(uint accId, string keyword)
        {
            if (this._accIdAndSchemeKeyword.ContainsKey(accId) && string.Equals(this._accIdAndSchemeKeyword[accId], keyword))
                return true;
            return false;
        }

        /// <summary>
        /// True whenever a non-empty URL has been stored, even if no scheme matched or no parameter
        /// was parsed.
        /// </summary>
        public bool isLaunchedByURL
        {
            get
            {
                bool result = true;
                if (string.IsNullOrEmpty(this._launchURL))
                {
                    result = false;
                }

                return result;
            }
        }

        public Dictionary<string, string> appQueryParamMap
        {
            get { return this._queryParamMap; }
        }

        void _parseUrl()
        {
            if (string.IsNullOrEmpty(this._launchURL))
                return;

            UnityEngine.Debug.Log(string.Format("AppCustomUrl::_parseUri: {0}", this._launchURL));
            foreach (string scheme in GetAppSchemeList())
            {
                string target = string.Format("{0}://", scheme);
                if (this._launchURL.StartsWith(target))
                {
                    _launchScheme = scheme;

                    // scheme 를 뗀 나머지 부분만 남긴다.
                    string remained = this._launchURL.Substring(target.Length, this._launchURL.Length - target.Length);
                    // Unity에서 제공하는 URI Escape문자를 Unescape한다.
                    remained = UnityEngine.WWW.UnEscapeURL(remained);

                    // ? 부터 남긴다.
                    int questionMarkIndex = remained.IndexOf("?");
                    if (questionMarkIndex >= 0)
                    {
                        remained = remained.Substring(remained.IndexOf("?"));
                    }
                    else
                    {
                        // When a matching scheme has no "?", parsing moves on to the next scheme
                        // instead of stopping, and _launchScheme keeps the last scheme that
                        // matched.
                        continue;
                    }

                    if (remained.StartsWith("?"))
                    {
                        remained = remained.Substring(1);

                        string[] keyAndValObjs = remained.Split('&');
                        foreach (string keyAndValObj in keyAndValObjs)
                        {
                            string[] keyAndVal = keyAndValObj.Split('=');
                            // Pairs without exactly one "=" are dropped, so "a" and "a=b=c" are
                            // ignored; for a duplicate key the last value wins.
                            if (keyAndVal.Length == 2)
                            {
                                UnityEngine.Debug.Log(string.Format("AppCustomUrl::_parseUri: {0}={1}", keyAndVal[0], keyAndVal[1]));
                                // The map is not cleared before parsing, so earlier parameters
                                // stay until ClearParamMap is called.
                                this._queryParamMap[keyAndVal[0]] = keyAndVal[1];
                            }
                        }
                    }

                    // Stops after the first matching scheme that had a query string.
                    break;
                }
            }
        }

        public void initialize()
        {
            // If the SDK is not initialized, nothing happens and no URL is captured; this method
            // makes no retry.
            if (Facebook.Unity.FB.IsInitialized)
                Facebook.Unity.FB.GetAppLink(DeepLinkCallback);
        }

        public string GetParamByID(string id)
        {
            if (this._queryParamMap.ContainsKey(id))
                return this._queryParamMap[id];
            // A missing key gives an empty string, not null.
            return string.Empty;
        }

        public void ClearParamMap()
        {
            this._queryParamMap.Clear();
        }

        void DeepLinkCallback(Facebook.Unity.IAppLinkResult result)
        {
            // An empty result URL keeps any earlier launch URL, which is then parsed again and its
            // parameters are put back into the map.
            if (!string.IsNullOrEmpty(result.Url))
            {
                _launchURL = result.Url;
            }
            _parseUrl();
        }
	}
}
