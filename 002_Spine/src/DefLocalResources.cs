/// <summary>
/// Gives a platform-specific path pattern for local asset bundles under the streaming assets
/// folder, with {0} left for string.Format to fill with the bundle name.
/// </summary>
internal class DefLocalResources
{
  public static string LOCAL_PATH_URL
  {
    get
    {
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        return UnityEngine.Application.streamingAssetsPath + "/android/assetbundle/{0}";
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        return UnityEngine.Application.streamingAssetsPath + "/ios/assetbundle/{0}";
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        return "file://" + UnityEngine.Application.streamingAssetsPath + "/android/assetbundle/{0}";
      // Any other platform logs an error and returns an empty pattern.
      UnityEngine.Debug.LogError("LOCAL_PATH_URL: unknown");
      return string.Empty;
    }
  }
}
