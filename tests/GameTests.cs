/*
 * Drives the whole game through Example and checks what it shows, which Android bridge calls it
 * records, which events fire and which HTTP requests reach the charge server. Each test starts the
 * game on a platform with a channel identifier placed in SettingData, then feeds it lines that
 * press keys or send messages. The static constructor moves persistentDataPath to a new temporary
 * directory once. The instance constructor clears shared records before each test, and Dispose
 * quits and runs a frame, which empties the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Linq;
using FairyGUI;
using GameLogic;
using GameMain.GlobalManager;
using Mogo.GameData;
using Mogo.Util;
using ModuleMainUI;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine, run one after another.
public class GameTests : IDisposable
{
    static GameTests()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public GameTests()
    {
        // xUnit makes a new instance for each test, so calls and root children left by the
        // previous test are cleared here.
        AndroidJavaObject.calls.Clear();
        GRoot.inst.children.Clear();
    }

    public void Dispose()
    {
        // Quit only sets a flag; the frame then sends OnApplicationQuit and clears Engine.scene,
        // so the next test starts from an empty scene.
        Application.Quit();
        Engine.RunFrame();
    }

    GameObject game;

    void Start(string platform, string identifier)
    {
        // Written before the start-up frames run, so they already see this channel.
        SettingData.dataMap["identifier"] = identifier;
        game = Example.Start(platform);
    }

    void Send(string line) => Example.Send(game, line);

    /// <summary>
    /// Matches by suffix because each recorded call starts with the object's name, e.g.
    /// com.unity3d.player.UnityPlayer.currentActivity.sendQuit().
    /// </summary>
    static bool Called(string call) => AndroidJavaObject.calls.Exists(c => c.EndsWith(call));

    /// <summary>
    /// FindLast, because AddChild moves a re-added object to the end, so the newest match is found.
    /// </summary>
    static GObject Shown(string name) => GRoot.inst.children.FindLast(c => c.name == name);

    // The request, if any, that the selected server's charge server gets while send runs.
    static string Serve(Action<string> send)
    {
        var server = ServerDataManager.ChargeInfomation[ServerDataManager.ServerID];
        var listener = new HttpListener();
        // HttpListener needs the prefix to end in a slash; the address and port come from the
        // selected server's entry in ServerList.xml.
        listener.Prefixes.Add("http://" + server.ChargeAddress + ":" + server.ChargePort + "/");
        listener.Start();
        var context = listener.GetContextAsync().ContinueWith(t =>
        {
            // Answers the first request with the body paid and reports its method and raw URL,
            // such as POST /qqpay?username=hero.
            t.Result.Response.Close(Encoding.UTF8.GetBytes("paid"), false);
            return t.Result.Request.HttpMethod + " " + t.Result.Request.RawUrl;
        });
        send(listener.Prefixes.First());
        // Waits half a second; a send that makes no request, as RechargeSuccess platformX does,
        // gives null.
        var request = context.Wait(500) ? context.Result : null;
        listener.Close();
        return request;
    }

    [Fact]
    public void StartUpShowsBothTextsThenOpensTheLoginWindow()
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Start("Android", "alsalio");
        Console.SetOut(console);
        // Inside brackets $ is a literal, so [^$]* spans any text between; the check is the first
        // text at 0%, the second at 100%, then the login window, in that order.
        Assert.Matches("正在检查更新… 0%[^$]*请稍候… 100%[^$]*UI_dengluzhuce", output.ToString());
        Assert.True(Called(".currentActivity.InitSDK(YOUR_APP_ID)"));
    }

    [Fact]
    public void RestartReachesTheBridgeAndRebootDoesNothingInPhase2()
    {
        Start("Android", "alsalio");
        AndroidJavaObject.calls.Clear();
        // With no argument only a parameterless method is reached; with 5 the text is converted to
        // the parameter's type, giving restart() and then restart(5).
        Send("RestartGame");
        Send("RestartGame 5");
        // Fired after start-up has reached phase 2; the exact list below expects it to add no
        // bridge call.
        EventDispatcher.TriggerEvent(Events.InitEvent.Reboot);
        Assert.Equal(new[] { "com.mellarel.restartgame.Restart.restart()", "com.mellarel.restartgame.Restart.restart(5)" }, AndroidJavaObject.calls);
    }

    [Fact]
    public void BackKeyExitsOnlyThroughTheChannelsThatAskForIt()
    {
        Start("Android", "alsalio");
        ServerDataManager.instance.mUserRoleInfo = new UserRoleInfo { RoleId = 7, Name = "hero" };
        // Escape parses as a KeyCode, so Example.Send presses it for one frame instead of sending
        // a message.
        Send("Escape");
        Assert.True(Called(".ExitGame(7, hero, 1, 一区)"));
        AndroidJavaObject.calls.Clear();
        // Changed after start-up; with other as the identifier, Escape must make no bridge call at
        // all.
        SettingData.dataMap["identifier"] = "other";
        Send("Escape");
        Assert.Empty(AndroidJavaObject.calls);
    }

    [Fact]
    public void SDKCallbacksEndTheWaitingAndPassTheirText()
    {
        Start("Android", "alsalio");
        var events = new List<string>();
        EventDispatcher.AddEventListener<string>(Events.UIEvents.LoginSuccess185, s => events.Add(s));
        EventDispatcher.AddEventListener<string>(Events.UIEvents.LoginSuccesTencent, s => events.Add(s + " " + ServerDataManager.instance.Platform));
        EventDispatcher.AddEventListener<string>(Events.UIEvents.LoginSuccessSDK, s => events.Add(s));
        WaittingManager.instance.startWaitting();
        // A first word that is not a key name is a method name, and the rest of the line, user1,
        // is its argument.
        Send("LoginCallBack user1");
        Assert.Null(Shown("WaittingMask"));
        Send("TencentCallBack a#name#wx");
        Send("TencentCallBack plain");
        Send("SDKCallBack token");
        // For TencentCallBack, Platform is expected to be wx for a#name#wx and plain for text
        // without #.
        Assert.Equal(new[] { "user1", "a#name#wx wx", "plain plain", "token" }, events);
        WaittingManager.instance.startWaitting();
        // Split keeps the spaces after the first one, so the argument is "bad token" in full.
        Send("SDKErrorMsg bad token");
        Assert.Null(Shown("WaittingMask"));
        Assert.Equal("bad token", Shown("FixText").text);
        Send("TencentLoginFail no network");
        Assert.Equal("no network", Shown("FixText").text);
    }

    [Fact]
    public void SDKLogoutOnTallazoLogsInAgainAndWaitsUntilTheTimeout()
    {
        Start("Android", "tallazo");
        ServerDataManager.instance.mUserPlayerInfo.PlayerId = 42;
        Send("SDKLogout x");
        Assert.Equal(0, ServerDataManager.instance.mUserPlayerInfo.PlayerId);
        Assert.True(Called(".sendSDKLogin()"));
        // 9.5 seconds on, the mask must still show, and after 10.5 seconds it must be gone,
        // bracketing the 10-second Timeout.
        Example.RunFor(WaittingManager.Timeout - 0.5f);
        Assert.NotNull(Shown("WaittingMask"));
        Example.RunFor(1);
        Assert.Null(Shown("WaittingMask"));
    }

    [Fact]
    public void SDKLogoutOnBrariviaAsksBeforeQuitting()
    {
        Start("Android", "brarivia");
        Send("SDKLogout x");
        var dialog = (GComponent)Shown("ConfirmWin");
        Assert.Equal("系统提示\n确定退出游戏", dialog.text);
        // OK removes the dialog and then runs its callback; the extra frame lets a quit request
        // take effect, after which the scene must be empty.
        dialog.children.Find(c => c.name == "OK").onClick();
        Engine.RunFrame();
        Assert.Null(Shown("ConfirmWin"));
        Assert.Empty(Engine.scene);
    }

    [Fact]
    public void RechargeSuccessPostsTheOrderToTheChargeServer()
    {
        Start("Android", "alsalio");
        ServerDataManager.instance.mUserRoleInfo.Name = "hero";
        ServerDataManager.instance.mUserPlayerInfo.PlayerId = 42;
        ChargeMgr.CurrentItem = new ChargeItem { ProductId = "gold60", ProductPrice = 6 };
        UI.dengluzhuce.UI_dengluzhuce.currentSelectID = 1;
        // Built from the role name, the player id, the current item and the selected id 1 set
        // above.
        var query = "?username=hero&playerid=42&product_id=gold60&rmb=6&amount=1&serverid=1";
        Assert.Equal("POST /qqpay" + query, Serve(url => Send("RechargeSuccess platform1")));
        Assert.Equal("POST /wechatpay" + query, Serve(url => Send("RechargeSuccess platform2")));
        Assert.Null(Serve(url => Send("RechargeSuccess platformX")));
        // Driver.HttpGet is expected to send a GET to url plus ?query and return the body, paid.
        Assert.Equal("GET /order?id=7", Serve(url => Assert.Equal("paid", Driver.HttpGet(url + "order", "id=7"))));
    }

    [Fact]
    public void QuitSavesTheStore()
    {
        Start("Android", "ralmenix");
        SerializeManager.Instance.SetContent("Music", "off");
        // Deleting the file first means the store read back can only come from the save made on
        // GameExit.
        File.Delete(Application.persistentDataPath + "/Serialize.xml");
        Send("GameExit bye");
        Assert.Empty(Engine.scene);
        Assert.True(Called(".sendQuit()"));
        var store = new SerializeManager();
        // A new store read from disk; unknown is expected to give nothing, so the concatenation is
        // off alone.
        store.Init();
        Assert.Equal("off", store.GetContent("Music") + store.GetContent("unknown"));
    }

    [Fact]
    public void SetInfoUpdatesTheModelThenTheRedPoint()
    {
        Start("Android", "alsalio");
        var model = ActivityModule.instance.treasureRaiderModel;
        var seen = new List<string>();
        EventDispatcher.AddEventListener(Events.ActivityEvents.UpdateTreasureRaiderInfo, () => seen.Add(string.Join(",", model.freeTreasureTimes, model.items, model.leftTime, model.leftTreasureTimes, model.onceCostGold, model.tenCostGold)));
        EventDispatcher.AddEventListener<int, bool>(Events.ActivityEvents.ShowRedPoint, (id, show) => seen.Add(id + " " + show));
        model.setInfo(new ProtoFiles.HPTreasureRaiderInfoSync { freeTreasureTimes = 1, items = "sword", leftTime = 60, leftTreasureTimes = 9, onceCostGold = 10, tenCostGold = 90 });
        // An empty sync sets every field to its default, 0 for numbers and null for items, which
        // string.Join prints as empty.
        model.setInfo(new ProtoFiles.HPTreasureRaiderInfoSync());
        Assert.Equal(new[] { "1,sword,60,9,10,90", "7 True", "0,,0,0,0,0", "7 False" }, seen);
    }
}
