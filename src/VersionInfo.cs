using System.Collections.Generic;

[System.Serializable]
public class VersionInfo
{
    public Platforms platforms;
    public List<VersionDes> versions = new List<VersionDes>();

    public VersionDes GetDes()
    {
        for(int i =0; i < versions.Count; i++)
        {
            if (versions[i].version == platforms.CurrentPlatform.current)
            {
                return versions[i];
            }
        }
        return null;
    }

    public bool IsVersionLegal(string version)
    {
        return platforms.IsVersionLegal(version);
    }

    public string DownLoadUrl { get { return platforms.CurrentPlatform.download; } }
}
[System.Serializable]
public class VersionDes
{
    public string version;
    public VersionLanguagesDes languages;
}

[System.Serializable]
public class VersionLanguagesDes
{
    public string version;
    public Des EN;
    public Des CN;
}

[System.Serializable]
public class Des
{
    public string title;
    public string content;
}



[System.Serializable]
public class Platforms
{
    public Platform iOS;
    public Platform Android;

    public Platform CurrentPlatform
    {
        get
        {
#if UNITY_EDITOR
            return iOS;
#elif UNITY_IOS
            return iOS;
#else
            return Android;
#endif
        }
    }

    public bool IsVersionLegal(string version)
    {
        System.Version nowVersion = new System.Version(version);
        System.Version currentVersion = new System.Version(CurrentPlatform.current);
        if (nowVersion >= currentVersion)
            return true;

        for(int i = 0; i < CurrentPlatform.supported.Length; i++)
        {
            if (nowVersion.Equals(new System.Version(CurrentPlatform.supported[i])))
                return true;
        }

        for (int j = 0; j < CurrentPlatform.force.Length; j++)
        {
            if (nowVersion.Equals(new System.Version(CurrentPlatform.force[j])))
                return false;
        }

        return false;
    }
}
[System.Serializable]
public class Platform
{
    public string download;
    public string current;
    public string[] supported;
    public string[] force;
}
