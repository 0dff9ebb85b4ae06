/*
 * For each level, fetches the local and remote res.desc files and records one of three statuses in
 * SceneConfig: no data, needs update, or normal. A download for one level fetches the remote
 * description, then each listed file whose stored md5 doesn't match. It writes the files into the
 * level's folder and only then stores the description and marks the level normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks each downloadable level against the content server's res.desc and downloads the files
/// that are new or changed (SceneConfig holds the paths, ResDesc the file lists).
/// </summary>
public class DownloadContent : MonoBehaviour
{
    public static DownloadContent sInstance;

    void Awake()
    {
        sInstance = this;
    }

    public void StartCheckDownLoad()
    {
        StartCoroutine(CheckDownLoad());
    }

    public void StartDownload(SeparateLevel lv)
    {
        StartCoroutine(Download(lv));
    }

    IEnumerator CheckDownLoad()
    {
        SceneConfig config = SceneConfig.GetSceneConfig();
        for (int i = 0; i < config.GetRemoteLevelDesc().Length; i++)
        {
            WWW local = new WWW(config.GetDownloadedDesc()[i]);
            yield return local;
            WWW remote = new WWW(config.GetRemoteLevelDesc()[i]);
            yield return remote;
            ResDesc localDesc = ReadDesc(local);
            ResDesc remoteDesc = ReadDesc(remote);
            byte status = SceneConfig.DATA_NORMAL;
            // With no readable local description the level counts as having no data. An unreadable
            // remote description leaves a local one marked normal.
            if (localDesc == null)
            {
                status = SceneConfig.NO_DATA;
            }
            else if (remoteDesc != null)
            {
                ResDesc diff = remoteDesc.Substract(localDesc);
                // A failed comparison is treated as needing an update, the same as a non-empty
                // list of differing files.
                if (diff == null || diff.GetMD5().Count > 0)
                {
                    status = SceneConfig.DATA_NEED_UPDATE;
                }
            }
            config.SetDownloadStatus(i, status);
            Debug.Log("DownloadContent " + (SeparateLevel)i + ": " + status);
        }
    }

    IEnumerator Download(SeparateLevel lv)
    {
        SceneConfig config = SceneConfig.GetSceneConfig();
        WWW remote = new WWW(config.GetRemoteLevelDesc()[(int)lv]);
        yield return remote;
        ResDesc remoteDesc = ReadDesc(remote);
        if (remoteDesc == null)
        {
            yield break;
        }
        string folder = SceneConfig.GetDownloadDir() + lv + "/";
        foreach (KeyValuePair<string, ResDescInfo> file in remoteDesc.GetMD5())
        {
            string path = folder + file.Key;
            if (SceneConfig.CanSkipDownload(path, file.Value.md5Value))
            {
                continue;
            }
            WWW asset = new WWW(config.GetRemoteAssets(lv.ToString(), file.Key));
            yield return asset;
            // The first failed fetch or write stops the loop, leaving the level's status and its
            // old res.desc as they were.
            if (asset.error != null || !SceneConfig.WriteLocalFile(folder, path, asset.bytes))
            {
                Debug.LogError("DownloadContent failed: " + file.Key);
                yield break;
            }
        }
        // The description is written only after every file succeeds, so an interrupted download
        // leaves the previous res.desc in place.
        SceneConfig.WriteLocalFile(folder, folder + "res.desc", remote.bytes);
        config.SetDownloadStatus((int)lv, SceneConfig.DATA_NORMAL);
        Debug.Log("DownloadContent " + lv + " done");
    }

    /// <summary>
    /// Returns null on a fetch error or when Init rejects the bytes, so callers need only a single
    /// null check.
    /// </summary>
    private static ResDesc ReadDesc(WWW www)
    {
        ResDesc desc = new ResDesc();
        if (www.error != null || !desc.Init(www.bytes))
        {
            return null;
        }
        return desc;
    }
}
