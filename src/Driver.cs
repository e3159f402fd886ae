/*
 * Boots the game in two phases and turns native Android callbacks into game events,
 * waiting-indicator changes and UI messages. Awake runs the first phase: log level, frame rate,
 * language files, data managers and the version check. It also subscribes Init2 to BeginPhase2.
 * Init2 only raises a flag, so InitPhase2 runs on the next Update. InitPhase2 brings up the UI,
 * audio and managers, queues the UI package loads and starts Tick, which drives timers and the
 * server connection. HttpPost and HttpGet block the calling thread until the server replies.
 */
using System;
using System.Net;
using System.Text;
using System.IO;


using Landetia.Net;
using Mogo.Game;
using Mogo.GameData;
using Mogo.Util;
using DG.Tweening;
using GameLogic;
using FairyGUI;
using GameMain.GlobalManager;
using ModuleMainUI;
using UI;
using UI.ui_guide;

using UnityEngine;

public class Driver : MonoBehaviour
{
    /// <summary>
    /// Initializer sets this when it adds the component, which gives other code a static route to
    /// the driver.
    /// </summary>
    public static Driver Instance;

    /// <summary>
    /// The BeginPhase2 handler sets this flag and Update clears it, so InitPhase2 runs on the next
    /// frame instead of inside the event dispatch.
    /// </summary>
    private bool _beingInit2;

    /// <summary>
    /// Set to true by TencentCallBack after it raises its login event.
    /// </summary>
    private bool _isLoginTencent;
    #region android call unity
    /// <summary>
    /// Created on first use by Initialize. Because it is static, it stays shared for the rest of
    /// the process.
    /// </summary>
    private static AndroidJavaObject restartjo;

    /// <summary>
    /// Name of the native method that RestartGame invokes on restartjo.
    /// </summary>
    private static string _restart = "restart";

    //记录游戏暂停时间，游戏运作的时间
    private float prePause;
    private float prePay;
    private float preTick;
    /// <summary>
    /// Holds the last message passed to OnInitSuc, and stays "0" until that callback arrives.
    /// </summary>
    public static string onInitSuc = "0";

    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Runs only on Android and only once. The helper's singleton gets this GameObject's
            // name, which lets the native side address callbacks to it.
            if (restartjo == null)
            {
                var jcls = new AndroidJavaClass("com.mellarel.restartgame.Restart");
                restartjo = jcls.CallStatic<AndroidJavaObject>("getInstance", gameObject.name);
            }
        }
    }
    // 重启游戏
    public void RestartGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Needs Initialize to have run first. On Android, Awake calls it before subscribing
            // this method to Reboot.
            restartjo.Call(_restart);
        }
    }

    // 重启游戏
    public void RestartGame(int delay)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Same native call, with the delay passed through unchanged.
            restartjo.Call(_restart, delay);
        }
    }
   
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void GameExit(string msg)
    {
        // msg is not used. Unity then calls OnApplicationQuit, which does the disconnect and save
        // work.
        Application.Quit();
    }

    /// <summary>
    /// 自研使用的设置渠道方法
    /// </summary>
    /// <param name="channel"></param>
    public void setElvivioChannel(string channel)
    {
        // Stores the channel in a static on ServerDataManager.
        ServerDataManager.Channel = channel;
    }
    #endregion

    private void Awake()
    {
        // Only the Windows editor keeps the default log levels. Every other platform logs only
        // errors, exceptions and critical messages.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
                break;
            default:
                LoggerHelper.CurrentLogLevels = LogLevel.ERROR | LogLevel.EXCEPT | LogLevel.CRITICAL;
                break;
        }

        Application.targetFrameRate = 30;
        UIConfig.defaultFont = "方正粗圆简体";
        ServerDataManager.instance.Init();
        SerializeManager.Instance.Init();
        // Must run before the next three lines, because each of them appends Lang_suffix. For
        // example, a suffix "_en" would give "xml2/FreeTypeFont_en".
        Language.setCurrentLangSuffix();
        FreeTypeData.fileName = "xml2/FreeTypeFont" + Language.Lang_suffix;
        FightLogData.fileName = "xml2/FightLogConfig" + Language.Lang_suffix;
        // The initial table loads before the loading text is set. InitPhase2 later loads the full
        // table with the flag false.
        Language.instance.init(@"data/Lang/initialchinese" + Language.Lang_suffix, true);
        UI.LoadingUI.UI_Loading_win.SetText(common.getInitLanguageString("@CheckUpdate"));
        GamePrecedure.Init();
        VersionManager.Instance.Init();

        // Keeps the driver alive across scene loads, so Tick and the callbacks keep working.
        DontDestroyOnLoad(transform.gameObject);

        // Phase two waits for this event.
        EventDispatcher.AddEventListener(Events.InitEvent.BeginPhase2, Init2);

        #region android call unity

        if (Application.platform == RuntimePlatform.Android)
        {
            Initialize();
            // Until InitPhase2 removes this listener, a Reboot event restarts the app through the
            // native helper.
            EventDispatcher.AddEventListener(Events.InitEvent.Reboot, RestartGame);
        }
        #endregion
    }

    private void Init2()
    {
        _beingInit2 = true;
        // Unsubscribing stops a repeated BeginPhase2 from scheduling phase two again.
        EventDispatcher.RemoveEventListener(Events.InitEvent.BeginPhase2, Init2);
    }

    private void Update()
    {
        // The flag is cleared before the call, so InitPhase2 runs exactly once.
        if (_beingInit2)
        {
            _beingInit2 = false;
            InitPhase2();
        }

        //notice: 渠道要求在“游戏登陆界面”关闭按钮添加一个退出按钮
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Each of the three blocks below reacts to Escape (the Android back key) for one
            // channel identifier from settings. This one passes role id, role name, server id and
            // server name to the SDK exit.
            if (SettingData.GetContent("identifier") == "alsalio")
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    SDKHandler.inst.ExitGame(ServerDataManager.instance.mUserRoleInfo.RoleId.ToString(), ServerDataManager.instance.mUserRoleInfo.Name, ServerDataManager.ServerID.ToString(),
                        ServerDataManager.ServerName);
            }
        }

        //2、在应用的登陆界面添加锁屏退出逻辑，退出时调用sdk退出游戏结束账号登陆接口
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // This channel and the next one call the parameterless SDK exit.
            if (SettingData.GetContent("identifier") == "tallazo")
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    SDKHandler.inst.exitGame();
            }
        }

        //3、在运营包登陆界面添加退出逻辑，退出时调用sdk退出游戏结束账号登陆接口
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (SettingData.GetContent("identifier") == "brarivia")
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    SDKHandler.inst.exitGame();
            }
        }
    }

    private void InitPhase2()
    {
        UI.LoadingUI.UI_Loading_win.SetText(common.getInitLanguageString("@PlzStandBy"));
        if (Application.platform == RuntimePlatform.Android)
        {
            // Once phase two starts, Reboot events no longer restart the app.
            EventDispatcher.RemoveEventListener(Events.InitEvent.Reboot, RestartGame);
        }
        UIManager.Instance.Init();
        AudioManager.Instance.Init();
        EffectAudioPlayer.Instance.Init();
        UIBinder.BindAllPart1();
        UIBinder.BindAllPart2();
        UIBinder.BindAllPart3();
        UIBinder.BindAllPart4();
        UIBinder.BindAllPart5();


        // The first Tick comes one second later, so the initialisation calls that follow finish
        // first. After that it repeats every 0.02 s, 50 times a second, separately from the 30 fps
        // cap.
        InvokeRepeating("Tick", 1.0f, 0.02f);
        // Replaces the initial table with the full language file for the current suffix.
        Language.instance.init(@"data/Lang/chinese" + Language.Lang_suffix, false);
        WaittingManager.instance.init();
        TipManager.Instance.init();
        ViewManager.Instance.init();
        // These packages are queued with no callback. Only the last load reports completion.
        ResourceLoader.Instance.LoadRes("UI/emoji/emoji", null);
        ResourceLoader.Instance.LoadRes("UI/背景框/背景框", null);
        ResourceLoader.Instance.LoadRes("UI/按钮/按钮", null);
        ResourceLoader.Instance.LoadRes("UI/CommonUI/CommonUI", null);
        ResourceLoader.Instance.LoadRes("UI/其它/其它", null);
        ResourceLoader.Instance.LoadRes("UI/菜单栏/菜单栏", null);
        ResourceLoader.Instance.LoadRes("UI/背景图片/背景图片", null);
        ResourceLoader.Instance.LoadRes("UI/背景图片1/背景图片1", null);

        ResourceLoader.Instance.LoadRes("UI/图标框/图标框", null);
        ResourceLoader.Instance.LoadRes("UI/Item/Item", null);
        ResourceLoader.Instance.LoadRes("UI/Equipments1/Equipments1", null);
        ResourceLoader.Instance.LoadRes("UI/Equipments2/Equipments2", null);
        ResourceLoader.Instance.LoadRes("UI/Equipments3/Equipments3", null);
        ResourceLoader.Instance.LoadRes("UI/Equipments4/Equipments4", null);
        ResourceLoader.Instance.LoadRes("UI/taozhuangsuipian/taozhuangsuipian", null);
        ResourceLoader.Instance.LoadRes("UI/Monster/Monster", null);
        ResourceLoader.Instance.LoadRes("UI/SkillIcon/SkillIcon", null);
        // When this package completes, the loading bar moves to 100 and its callback opens the
        // login window.
        ResourceLoader.Instance.LoadRes("UI/角色图片/角色图片", () =>
        {
            UI.LoadingUI.UI_Loading_win.SetProgress(100, () =>
                {
                    UIManager.Instance.OpenWindow("UI_dengluzhuce");
                }, 0.5f);
        });


        ActivityModule.instance.Init();

        if (Application.platform == RuntimePlatform.Android && SettingData.GetContent("identifier") == "alsalio")
        {
            // SDK initialisation happens only for this channel on Android, after the managers
            // above are ready.
            SDKHandler.inst.InitSDK("YOUR_APP_ID");
        }
    }

    void Tick()
    {
        // One loop step runs in this order: the timer heaps fire due callbacks, the server proxy
        // processes and updates, then waiting advances by the fixed 0.02 s instead of measured
        // time.
        TimerHeap.Tick();
        FrameTimerHeap.Tick();
        ServerProxy.Instance.Process();
        ServerProxy.Instance.Update();
        WaittingManager.instance.update(0.02f);
    }

    void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only these two identifiers notify the SDK when the app quits.
            if (SettingData.GetContent("identifier") == "ralmenix" || SettingData.GetContent("identifier") == "185")
            {
                SDKHandler.inst.sendQuit();
            }
        }
        LoggerHelper.Debug("Disconnected!!!");
        // Disconnects before Release, then saves data and disposes downloads.
        ServerProxy.Instance.Disconnect();
        ServerProxy.Instance.Release();
        LoggerHelper.Debug("Disconnected Finished");

        //保存一下存储到本地的Serialize类
        SerializeManager.Instance.Save();
        DownloadManager.Instance.Dispose();
        // The logger is released last, so the steps above can still log.
        LoggerHelper.Release();        
    }
    void Quit()
    {
        // Runs one ServerProxy processing pass outside the Tick loop.
        ServerProxy.Instance.Process();
    }
    void OnApplicationPause(bool pause)
    {
        LoggerHelper.Debug("pause  " + pause);
        if (pause)
        {
            // Records the real time of the pause, since realtimeSinceStartup keeps counting while
            // the app is paused.
            prePause = Time.realtimeSinceStartup;
        }
    }
    void OnApplicationFocus(bool focus)
    {
        LoggerHelper.Debug("focus   " + focus);
    }

    #region Android Call Back Func

    public void OnInitSuc(string msg)
    {
        // Other code can poll this; it holds whatever string the native side sent.
        onInitSuc = msg;
    }

    public void LoginCallBack(string username)
    {
        // Clears the waiting indicators before raising the login event with the username.
        WaittingManager.instance.EndAllWaitting();
        EventDispatcher.TriggerEvent<string>(Events.UIEvents.LoginSuccess185, username);
    }


    public void TestMethod(string msg)
    {
        LoggerHelper.Error("SDKTestmessage:" + msg);
    }

    public void TencentCallBack(string username)   // 腾讯独立渠道登录回调
    {
        // Platform is the text after the last '#'. For example, "abc#x1" gives "x1", and a name
        // without '#' is kept whole because LastIndexOf returns -1.
        ServerDataManager.instance.Platform = username.Substring(username.LastIndexOf("#")+1);
        LoggerHelper.Error("username:" +username);
        WaittingManager.instance.EndAllWaitting();
        _isLoginTencent = true;
        EventDispatcher.TriggerEvent<string>(Events.UIEvents.LoginSuccesTencent, username);
    }


    public void SDKLogout(string msg)  // 按运营个性需求做SDK登出
    {
        // ReLogin runs for every channel. The two identifier branches add channel-specific steps
        // on Android.
        ServerDataManager.instance.ReLogin();
        if (Application.platform == RuntimePlatform.Android && SettingData.GetContent("identifier") == "tallazo")
        {
            // Requests SDK login again and shows waiting until a login callback clears it.
            SDKHandler.inst.sendSDKLogin();
            WaittingManager.instance.startWaitting();
        }
        else if (Application.platform == RuntimePlatform.Android && SettingData.GetContent("identifier") == "brarivia")
        {
            // The app quits only if the player confirms.
            UIManager.Instance.ShowConfirmWin(ConfirmType.ConfirmAndCancel, "系统提示", "确定退出游戏", () => { Application.Quit(); });
        }
    }

    public void SDKCallBack(string msg)                 // SDK登录回调
    {
        WaittingManager.instance.EndAllWaitting();
        EventDispatcher.TriggerEvent<string>(Events.UIEvents.LoginSuccessSDK, msg);
    }

    public void SDKErrorMsg(string msg)
    {
        WaittingManager.instance.EndAllWaitting();
        LoggerHelper.Error(msg);
        UIManager.Instance.ShowFixText(msg);
    }

    public void TencentLoginout(string msg)   // 腾讯登录登出回调
    {
        ServerDataManager.instance.ReLogin();
    }

    public void RechargeSuccess(string msg)   // 充值完成后返回充值信息的回调
    {
        // Every "platform" substring is removed and the rest is parsed. "platform1" becomes id 1,
        // while text that is not a whole integer skips the request.
        msg = msg.Replace("platform", string.Empty);
        LoggerHelper.Error("Platform:" + msg);
        int id;
        if (int.TryParse(msg, out id))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("http://");
            // Address and port come from the charge entry for the current ServerID.
            sb.Append(ServerDataManager.ChargeInfomation[ServerDataManager.ServerID].ChargeAddress);
            sb.Append(":");
            sb.Append(ServerDataManager.ChargeInfomation[ServerDataManager.ServerID].ChargePort);
            sb.Append("/");
            // Id 1 selects the first endpoint, and any other number selects the second.
            if (id == 1)
                sb.Append("qqpay?");
            else
                sb.Append("wechatpay?");

            sb.Append("username=");
            // Only the role name is URL-encoded. The ids and product fields are appended as they
            // are.
            sb.Append(WebUtility.UrlEncode(ServerDataManager.instance.mUserRoleInfo.Name));
            sb.Append("&playerid=");
            sb.Append(ServerDataManager.instance.mUserPlayerInfo.PlayerId.ToString());
            sb.Append("&product_id=");
            sb.Append(ChargeMgr.CurrentItem.ProductId);
            sb.Append("&rmb=");
            sb.Append(ChargeMgr.CurrentItem.ProductPrice);
            // Amount is fixed at 1. serverid comes from the login window's selection, not from the
            // ServerID used for the address.
            sb.Append("&amount=1&serverid=");
            sb.Append(UI.dengluzhuce.UI_dengluzhuce.currentSelectID);

            LoggerHelper.Error("msg:" + sb.ToString());

            // The query goes in the URL and the body is empty. The call blocks until the server
            // answers, and the reply is ignored.
            HttpPost(sb.ToString(), string.Empty);
        }
    }

    public void TencentLoginFail(string msg)           // 腾讯登录失败回调
    {
        WaittingManager.instance.EndAllWaitting();
        UIManager.Instance.ShowFixText(msg);
    }

    public static string HttpPost(string Url, string postDataStr)
    {
        LoggerHelper.Error("url:" + Url + "  data:" + postDataStr);

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        // The body is written as ASCII, so its character count equals its byte count.
        request.ContentLength = postDataStr.Length;
        StreamWriter writer = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
        writer.Write(postDataStr);
        writer.Flush();
        writer.Close();

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        string encoding = response.ContentEncoding;
        // Falls back to UTF-8 when the response declares no content encoding.
        if (encoding == null || encoding.Length < 1)
        {
            encoding = "UTF-8"; //默认编码  
        }
        StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding));
        string retString = reader.ReadToEnd();
        reader.Close();
        response.Close();

        return retString;
    }

    public static string HttpGet(string Url, string postDataStr)
    {
        // "?" and the query are added only when postDataStr is not empty. For example, Url "base"
        // with "a=1" gives "base?a=1", and with "" gives "base".
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == string.Empty ? string.Empty : "?") + postDataStr);
        request.Method = "GET";
        request.ContentType = "text/html;charset=UTF-8";
 

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        // The body is decoded as UTF-8 whatever the response headers say.
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();

        return retString;
    }
    #endregion
}
