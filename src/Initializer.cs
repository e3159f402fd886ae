/*
 * Starts the game by setting the UI reference resolution to 720×1280 and showing the loading bar
 * at zero. One frame later it adds GamePrecedure and Driver to this GameObject, removes itself,
 * and initializes the five serialization classes.
 */
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

using UI;


public class Initializer : MonoBehaviour
{
    void Awake()
    {
        GRoot.inst.SetContentScaleFactor(720, 1280);
        UI.LoadingUI.UI_Loading_win.SetProgress(0, null, 0.5f);
        StartCoroutine(StartGame());
    }


    IEnumerator StartGame()
    {
        yield return null;
        GamePrecedure.Instance = gameObject.AddComponent<GamePrecedure>();
        Driver.Instance = gameObject.AddComponent<Driver>();
        DestroyImmediate(this);
        Serialize.Init();
        Serialize_cb.Init();
        Serialize_mouzi.Init();
        Serialize_mh.Init();
        Serialize_zxf.Init();
        
    }

}
