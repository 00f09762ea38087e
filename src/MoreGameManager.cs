/*
 * Downloads a remote config list and the icon images it names, then tells one registered callback
 * whether the data is ready. GetInstance lazily creates a single component that is kept across
 * scene loads. DownLoadConfig either answers at once from cached data or starts UploadConfig.
 * UploadConfig fills urlList from the text and hands off to configDownLoadOver, which starts one
 * downLoadImage coroutine per key. Each finished image goes into iconInfo, and the callback fires
 * once iconInfo has as many entries as urlList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MoreGameManager : MonoBehaviour
{
    static MoreGameManager instance;

    static GameObject obj = null;

    /// <summary>
    /// Set true as soon as the config text parses without a network error, before any image has
    /// arrived; set false after a config download error.
    /// </summary>
    public bool isHaveInfo;
    // 资源地址
    public Dictionary<string, string> urlList = new Dictionary<string, string>();

    /// <summary>
    /// Sprites keyed by the integer value of each urlList key; moreGamePanel reads both
    /// dictionaries to build its list.
    /// </summary>
    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();

    public delegate void EventHandler(bool value);
    /// <summary>
    /// Static, so the subscriber outlives any one instance; DownLoadConfig resets it, so only the
    /// most recent callback stays subscribed.
    /// </summary>
    public static event EventHandler downLodeOver;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }


    void OnDestroy()
    {
       
    }


    public static MoreGameManager GetInstance()
    {
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "MoreGameManager";
            instance = obj.AddComponent(typeof(MoreGameManager)) as MoreGameManager;
        }
        return instance;
    }

    public void DownLoadConfig(EventHandler callbc = null)
    {
        // Clearing first means each call replaces the earlier subscriber instead of adding to it.
        downLodeOver = null;
        downLodeOver += callbc;
        // Any config entry means a download already ran, so the caller is answered at once with
        // the current isHaveInfo and nothing is fetched again.
        if (urlList.Count > 0)
        {
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
        }
        else
        {

            StartCoroutine(UploadConfig());
        }
    }

    public void deleCall(EventHandler callbc)
    {
        downLodeOver -= callbc;
    }

    IEnumerator UploadConfig()
    {
        // Time-based query value, so successive requests use different URLs.
        string random = DateTime.Now.ToString("yyyymmddhhmmss");


        WWW www = new WWW("http://203.0.113.10/new_eescape_room2//config.txt?v=" + random);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isHaveInfo = false;
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
        }
        else
        {
            isHaveInfo = true;
            string[] sourceinfo = www.text.Split('\n');
            for (int i = 0; i < sourceinfo.Length; i++)
            {
                string s = sourceinfo[i].Replace("\r", string.Empty);
                string[] vc = s.Split('|');
                // A line needs at least three '|'-separated fields. Field 1 becomes the key (the
                // image name and sprite index) and field 0 the value that moreGamePanel opens as a
                // link, e.g. "link|3|7" gives urlList["3"] = "link". Lines whose third field is
                // 622 are skipped, and a repeated key makes Dictionary.Add throw.
                if (vc.Length > 2 && vc[2] != "622")
                {
                    urlList.Add(vc[1], vc[0]);
                }
            }
            configDownLoadOver();
        }
    }

    void configDownLoadOver()
    {
        // With no usable lines there are no images to wait for, so the callback fires here;
        // otherwise it waits for the last image.
        if (urlList.Count == 0 && downLodeOver != null)
        {
            downLodeOver(isHaveInfo);
        }
        foreach (string item in urlList.Keys)
        {
            StartCoroutine(downLoadImage(item));
        }
    }

    IEnumerator downLoadImage(string index)
    {
        string random = DateTime.Now.ToString("yyyymmddhhmmss");

        string listUrl = "http://203.0.113.10/new_eescape_room2/" + index + ".PNG?v=" + random;
        WWW www = new WWW(listUrl);
        yield return www;
        Texture2D SpriteNetW = www.texture;
        Sprite sp = Sprite.Create(SpriteNetW, new Rect(0, 0, SpriteNetW.width, SpriteNetW.height), new Vector2(0.5f, 0.5f));
        // int.Parse requires every key to be an integer string; a non-numeric key throws here.
        iconInfo.Add(int.Parse(index), sp);

        // Images finish in any order, so readiness is judged by count: with 3 keys the callback
        // fires on the third completed download.
        if (iconInfo.Count == urlList.Count)
        {
            isHaveInfo = true;
            if (downLodeOver != null)
            {
                downLodeOver(isHaveInfo);
            }
        }

    }

}
