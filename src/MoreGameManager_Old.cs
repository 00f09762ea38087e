/*
 * Fetches a config text, treats each line as a link, and downloads one numbered JPG icon per line
 * before signalling readiness through a static event. Access goes through a lazily created
 * singleton kept across scene loads. Here urlList is an ArrayList indexed by line position, and
 * iconInfo is keyed by the same position, which moreGamePanel_old relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MoreGameManager_Old : MonoBehaviour
{
    static MoreGameManager_Old instance;

    static GameObject obj = null;

    public bool isHaveInfo;
    // 资源地址
    public ArrayList urlList = new ArrayList();

    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();


    public delegate void EventHandler(bool value);
    public static event EventHandler downLodeOver;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }


    public static MoreGameManager_Old GetInstance()
    {
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "MoreGameManager_Old";
            instance = obj.AddComponent(typeof(MoreGameManager_Old)) as MoreGameManager_Old;
        }
        return instance;
    }

    public void DownLoadConfig(EventHandler callbc = null)
    {
        // The event is not cleared first, so callbacks from repeated calls accumulate until they
        // are removed with deleCall.
        downLodeOver += callbc;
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
        if (downLodeOver != null)
        {
            downLodeOver -= callbc;
        }
    }

    IEnumerator UploadConfig()
    {
        WWW www = new WWW("http://203.0.113.10/eescape_room/config.txt");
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
            // Every line is kept, including an empty one left by a trailing newline, and each
            // counts as an entry that triggers an image download.
            string[] sourceinfo = www.text.Split('\n');
            for (int i = 0; i < sourceinfo.Length; i++)
            {
                string s = sourceinfo[i].Replace("\r", string.Empty);
                urlList.Add(s);
            }
            configDownLoadOver();
        }
    }

    void configDownLoadOver()
    {
        // Split always returns at least one element, so this loop starts at least one download
        // after a successful config fetch.
        for (int i = 0; i < urlList.Count; i++)
        {
            StartCoroutine(downLoadImage(i));
        }
    }

    IEnumerator downLoadImage(int index)
    {
        // Files are numbered from 1 while keys start at 0: line index 0 loads 1.JPG and is stored
        // at iconInfo[0].
        WWW www = new WWW("http://203.0.113.10/eescape_room/" + (index + 1) + ".JPG");
        yield return www;
        Texture2D SpriteNetW = www.texture;
        Sprite sp = Sprite.Create(SpriteNetW, new Rect(0, 0, SpriteNetW.width, SpriteNetW.height), new Vector2(0.5f, 0.5f));
        iconInfo.Add(index, sp);
        print(index);
        // Completion is judged by count, so the event fires once every line has an icon, in
        // whatever order they arrived.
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
