using System;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;



public class SceneConfig
{
    /// <summary>
    /// Static initializers run once, when the class is first used, so ServerSettings is read only
    /// then and later setting changes don't reach these URLs.
    /// </summary>
    public static String DailyRewardUrl = "http://" + ServerSettings.Get("DailyRewardHost") + ":8089/zombies/GetDialyReward";


    /// <summary>
    /// Base for every remote content path; the constructor appends "v" plus the data version and a
    /// slash to form remoteUrl.
    /// </summary>
    public static String DownloadContentUrl = "http://" + ServerSettings.Get("DownloadContentHost") + ":8080/zombies/";
   
    public static String ActiveCodeUrl = "http://" + ServerSettings.Get("ActiveCodeHost") + ":8089/zombies/RewardActiveCode";


    /// <summary>
    /// Every call checks for the folder and creates it if needed, so callers can write into the
    /// returned path at once. The result ends with a slash so names can be appended directly.
    /// </summary>
    public static String GetDownloadDir()
    {
        var strDownloadFileDir = String.Empty;
		if (Application.platform == RuntimePlatform.Android)
        {
            strDownloadFileDir = Application.persistentDataPath + "/galtelor.ZombiesData/";
        }
        else
        {
		    // Off Android the folder sits two levels above Application.dataPath.
		    strDownloadFileDir =  Application.dataPath + "/../../galtelor.ZombiesData/";
	    }
	
    	if( !Directory.Exists(strDownloadFileDir) )
        {
    		Directory.CreateDirectory(strDownloadFileDir);
        }
        return strDownloadFileDir;
    }

    public static string GetWWWLevelName(SeparateLevel lv,string levelname)
    {
        var url = "file://" + GetDownloadDir() + lv.ToString() + Path.DirectorySeparatorChar + levelname + ".unity3d";
        return url;
    }

    public static string GetWWWPrefab(SeparateLevel lv, string name)
    {
        var url ="file://" + GetDownloadDir() + lv.ToString() + Path.DirectorySeparatorChar + name +
                   ".assetsBundles";
        return url;
    }

    public static string GetWWWLevelDesc(string levelname)
    {
        // The level name is joined with a forward slash, giving <download
        // folder><levelname>/res.desc.
        var levelDesc = "file://" + GetDownloadDir() + levelname + "/res.desc";
        return levelDesc;
    }

    /// <summary>
    /// Indexed by the level's integer value in GetWWWLevelMap. With four entries, a level whose
    /// value is 4 or more throws IndexOutOfRangeException there.
    /// </summary>
    private string[] levelMaps = new[]{
                                       "/Atlas_Map02.assetsBundles",
                                       "/Atlas_Map03.assetsBundles",
                                       "/Atlas_Map04.assetsBundles",
                                       "/Atlas_Map05.assetsBundles" };
    public string GetWWWLevelMap(SeparateLevel level)
    {
        // Each entry starts with "/", so the URL is the download folder, the level name, then the
        // map bundle file.
        var levelMap = "file://"+GetDownloadDir() + level.ToString()+levelMaps[(int)level];
        return levelMap;
    }

    private string[] downloadedResDesc;
    private string[] remoteResDesc;

    /// <summary>
    /// Returns an empty hash and size "0" when the file is absent or reading fails. Otherwise it
    /// returns the 32-character uppercase hex MD5 and the byte length as a decimal string.
    /// </summary>
    public static ResDescInfo GetFileMD5(string path)
    {

        Stream fs = null;

        var md5Value = String.Empty;

        var sizeVal = "0";

        try
        {
            if (File.Exists(path))
            {
                fs = File.OpenRead(path);

                sizeVal = string.Empty + fs.Length;

                MD5 md5 = new MD5CryptoServiceProvider();

                var result = md5.ComputeHash(fs);

                md5Value = BitConverter.ToString(result);

                // BitConverter gives pairs like "AB-CD-..."; removing the dashes leaves plain
                // uppercase hex.
                md5Value = md5Value.Replace("-", String.Empty);

            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
        finally
        {
            // The finally block closes the stream whether hashing succeeded or threw.
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }
        return new ResDescInfo(md5Value, sizeVal);
    }

    /// <summary>
    /// A null or empty expected hash always means download, so a missing file, which hashes to
    /// empty, can never match. The comparison is case-sensitive, so the expected value must be
    /// uppercase hex.
    /// </summary>
    public static bool CanSkipDownload(string filePath, string md5Value)
    {
        var downloadFile = GetFileMD5(filePath);
        return (md5Value != null && md5Value.Length > 0 && downloadFile.md5Value.Equals(md5Value));
    }

    /// <summary>
    /// Returns false for a null or empty buffer and on any IO exception; true only after the whole
    /// buffer is written and flushed.
    /// </summary>
    public static bool WriteLocalFile(string folder, string filePath, byte[] buffer)
    {


        if (buffer == null || buffer.Length < 1)
            return false;

        Stream stream = null;

        try
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // The file's own parent folder is created separately, so a path nested deeper than
            // folder, such as folder/sub/a.bundle, still gets its subfolders.
            var parents = Directory.GetParent(filePath).FullName;

            if (!Directory.Exists(parents))
            {
                Directory.CreateDirectory(parents);
            }
            // Any existing file is deleted first, then recreated, so no bytes from an older,
            // longer file remain.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            stream = File.Open(filePath, FileMode.Create);

            stream.Write(buffer, 0, buffer.Length);

            stream.Flush();
        }
        catch (Exception ex)
        {
            Debug.LogError("Write Local user data Exception........." + ex.ToString());
            return false;
        }
        finally
        {
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        return true;
    }


    /// <summary>
    /// Set once in the constructor and always ends with "/".
    /// </summary>
    private string remoteUrl;

    public string GetRemoteLevelDesc(string levelname)
    {

        // With remoteUrl ".../zombies/v3/" and "lv2" this yields ".../zombies/v3/lv2/res.desc".
        var levelDesc = remoteUrl + levelname + "/res.desc";
        return levelDesc;
    }

    public string GetRemoteAssets(string levelname, string assetname)
    {
        var assets = remoteUrl + levelname + "/" + assetname;
        return assets;
    }


    private static SceneConfig sInstance;

    /// <summary>
    /// remoteUrl must be assigned before remoteResDesc is filled, because GetRemoteLevelDesc reads
    /// it. Both description arrays list lv2, lv3, lv4, lv5 and then lv1, and callers that pair
    /// entries with levels rely on that order.
    /// </summary>
    public SceneConfig()
    {
        downloadedResDesc = new string[]
        {
            GetWWWLevelDesc(SeparateLevel.lv2.ToString()),
            GetWWWLevelDesc(SeparateLevel.lv3.ToString()),
            GetWWWLevelDesc(SeparateLevel.lv4.ToString()),
            GetWWWLevelDesc(SeparateLevel.lv5.ToString()),
            GetWWWLevelDesc(SeparateLevel.lv1.ToString())
        };
        // A new byte array is all zeros, so every level starts as NO_DATA.
        downloadedSceneStatus = new Byte[5];
        remoteUrl = DownloadContentUrl+"v"+GlobalState.GameDataVersion+"/";
        remoteResDesc = new string[]
        {  
            GetRemoteLevelDesc(SeparateLevel.lv2.ToString()),
            GetRemoteLevelDesc(SeparateLevel.lv3.ToString()),
            GetRemoteLevelDesc(SeparateLevel.lv4.ToString()),
            GetRemoteLevelDesc(SeparateLevel.lv5.ToString()),
            GetRemoteLevelDesc(SeparateLevel.lv1.ToString())
        };
        
    }
    /// <summary>
    /// The instance is created on the first call and reused afterwards.
    /// </summary>
    public static SceneConfig GetSceneConfig()
    {
        if (sInstance == null)
        {
            sInstance = new SceneConfig();
        }
        return sInstance;
    }

    
    public string[] GetDownloadedDesc()
    {
        return downloadedResDesc;
    }
    public string[] GetRemoteLevelDesc()
    {
        return remoteResDesc;
    }

    /// <summary>
    /// Values stored per level in downloadedSceneStatus.
    /// </summary>
    public const byte NO_DATA = 0;
    public const byte DATA_NORMAL = 1;
    public const byte DATA_NEED_UPDATE = 2;


    private Byte[] downloadedSceneStatus;

    /// <summary>
    /// lv is a raw index; values outside 0 to 4 throw IndexOutOfRangeException.
    /// </summary>
    public void SetDownloadStatus(int lv,Byte status)
    {
        downloadedSceneStatus[lv] = status;
    }

    public Byte GetDownloadStatus(SeparateLevel lv)
    {
        return downloadedSceneStatus[(int) lv];
    }
}
