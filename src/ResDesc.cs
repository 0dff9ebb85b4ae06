/*
 * Parses a resource-description XML byte buffer into a version, a level and a map from each res
 * path to its md5 and size text. Substract then finds the entries of a newer description that are
 * new or changed compared with an older one. Until Init succeeds, the getters return empty strings
 * and an empty map.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine;

public class ResDescInfo
{
    public string md5Value;
    public string strSize;

    public ResDescInfo(string _md5, string _size)
    {
        md5Value = _md5;
        strSize = _size;
    }
    
    /// <summary>
    /// Returns 0 when strSize is null or is not an integer, because the exception from int.Parse is
    /// caught.
    /// </summary>
    public int GetSize()
    {
        int size = 0;
        try
        {
            size = int.Parse(strSize);
        }
        catch (Exception)
        {

        }
        return size;
    }
};

/// <summary>
/// 资源描述文件数据结构
/// </summary>
public class ResDesc
{	
    //版本ID
    protected string version = string.Empty;

    //文件信息
    protected Dictionary<string, ResDescInfo> fileMD5  = new Dictionary<string, ResDescInfo>();

    protected string level = string.Empty;
    
    public ResDesc()
    {

    }
    /// <summary>
    /// 资源描述文件的初始化函数，服务端传过来的是xml格式的字节流，把它转换为相应的结构
    /// </summary>
    /// <param name="buffer">传过来的xml格式字节流</param>
    /// <returns></returns>
    public bool Init(byte[] buffer)
    {
        if (null == buffer || buffer.Length < 1)
        {
            return false;
        }

        try
        {
            // Each res element adds one entry keyed by its path attribute, and the root element
            // supplies ver and level. A repeated or missing path makes Dictionary.Add throw. The
            // catch below then logs it and Init returns false, while the entries read so far stay
            // in fileMD5.
            XmlReader reader = XmlReader.Create(new MemoryStream(buffer));
            while (reader.Read())
            {
                if (reader.IsStartElement() == true)
                {
                    if (reader.Name == "res")
                    {
                        string path = reader["path"];
                        string md5 = reader["md5"];
                        string size = reader["size"];
                        fileMD5.Add(path, new ResDescInfo(md5, size));
                    }
                    else if (reader.Name == "root")
                    {
                        version = reader["ver"];
                        level = reader["level"];
                    }
                }
            }
            reader.Close();

            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("ResDesc.Init:  " + ex);
        }
        return false;
    }

    public String GetVersion()
    {
        return version;
    }
    /// <summary>
    /// Returns the internal dictionary itself, so changes made by the caller change this
    /// description.
    /// </summary>
    public Dictionary<string, ResDescInfo> GetMD5()
    {
        return fileMD5;
    }
    public string GetLevel()
    {
        return level;
    }

    /// <summary>
    /// 新版本和老版本资源描述文件求差集
    /// </summary>
    /// <param name="other">老版本资源描述文件</param>
    /// <returns>新版本和老版本资源描述文件求差集的结构</returns>
    public ResDesc Substract(ResDesc other)
    {
        // A null other gives back this same object, so every entry counts as new.
        if (other == null)
        {
            return this;
        }

        // A level mismatch returns null instead of a difference, so callers must handle null.
        if (level == other.GetLevel())
        {
            ResDesc res = new ResDesc();
            res.version = this.version;
            res.level = level;
            foreach (string tempString in fileMD5.Keys)
            {
                // Keeps an entry whose path is missing from other or whose md5 text differs. Paths
                // found only in other are dropped, so this {a:1, b:2} against other {a:1, b:3,
                // c:4} gives {b:2}. The result shares the same ResDescInfo objects.
                if (!other.fileMD5.ContainsKey(tempString)
                    || fileMD5[tempString].md5Value != other.fileMD5[tempString].md5Value)
                {
                    res.fileMD5.Add(tempString, fileMD5[tempString]);
                }
            }
            return res;
        }
        else
        {
            return null;
        }
    }
}
