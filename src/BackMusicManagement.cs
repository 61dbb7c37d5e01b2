/*
 * Keeps a single audio hub that loops background music and plays a button-click sound through
 * child AudioSources, and shows or hides the can object according to a time fetched from the web.
 * Awake destroys any later copy, so _instance stays the first one. Start wires the AudioSources by
 * child index, which means the first four children must carry AudioSource components in the order
 * click, food, rotate, switch. Every 60 frames Update starts a coroutine that refreshes dateTime
 * and compares the last value it obtained with a fixed cutoff.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackMusicManagement : MonoBehaviour
{
    public static BackMusicManagement _instance = null;
    public AudioSource back;//背景音樂
    public AudioSource btnClickMusic;//UI按钮点击
    public AudioSource foodMusic;
    public AudioSource rotateMusic;
    public AudioSource switchMusic;
    public AudioClip music;//音乐文件
    public AudioClip btnMusicClip;
    public AudioClip foodClip;
    public AudioClip rotateClip;
    public AudioClip switchClip;
    public float musicVolume = 1.0f;//音量值（0~1) 
    public float backMusicVolume = 1.0f;//背景音樂音量值（0~1)
    public GameObject can;//內車作業 在圖
   
    private void Awake()//單例
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    public DateTime dateTime;
    private DateTime NeiChe_dateTime;

    IEnumerator GetTime()
    {
        WWW www = new WWW("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1");//獲取時間ip
        yield return www;
        // An empty or whitespace-only reply falls back to the local clock.
        if (www.text == "" || www.text.Trim() == "")
        {

            dateTime = DateTime.Now;
        }
        else
        {
            // The reply is read as two leading characters followed by milliseconds since the Unix
            // epoch. If the rest is "1000", time becomes one second after the epoch as converted
            // to local time. Any parse failure falls back to the local clock.
            string timeStr = www.text.Substring(2);//截取前兩位後的字符串
            DateTime time = DateTime.MinValue;
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            try
            {
                time = startTime.AddMilliseconds(Convert.ToDouble(timeStr));
                timeStr = time.ToString();
                dateTime = time;
            }
            catch
            {
                dateTime = System.DateTime.Now;
            }
        }
    }

    void Update()//內車作業　在圖
    {
        if (Time.frameCount % 60 == 0)//每60幀執行一次
        {
            StartCoroutine(GetTime()); //開啟協程 獲取時間
            NeiChe_dateTime = new DateTime(2020, 11, 15, 23, 59, 59);//打卡時間
            // The coroutine finishes later, so this check uses the value from an earlier fetch.
            // Before the first fetch completes, dateTime is default(DateTime) and can stays
            // hidden. After that, can shows only once dateTime is at least one second past the
            // cutoff.
            if (dateTime.Subtract(NeiChe_dateTime).TotalSeconds >= 1)//打卡時間到 開啟小圖 （TotalSeconds 全過程秒數）
            {
                can.SetActive(true);
            }
            else
            {
                can.SetActive(false);
            }
        }
    }

    void Start()
    {
        back = GetComponent<AudioSource>();
        btnClickMusic = transform.GetChild(0).GetComponent<AudioSource>();
        foodMusic = transform.GetChild(1).GetComponent<AudioSource>();
        rotateMusic = transform.GetChild(2).GetComponent<AudioSource>();
        switchMusic = transform.GetChild(3).GetComponent<AudioSource>();
        back.loop = true;
        back.volume = backMusicVolume;
        back.clip = music;
        back.Play();
    }
    /// <summary>
    /// Stops the four effect sources but leaves the background loop playing.
    /// </summary>
    public void MusicStop()
    {
        btnClickMusic.Stop();
        foodMusic.Stop();
        rotateMusic.Stop();
        switchMusic.Stop();
    }


    public void ClickBtnMusic()
    {
        btnClickMusic.clip = btnMusicClip;
        btnClickMusic.volume = musicVolume;
        btnClickMusic.Play();
    }
}
