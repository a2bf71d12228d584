/*
 * Closes UI panels with the Escape key. A coroutine started in Start polls every frame, and each
 * press hides the last active child of Canvas tagged panel, or opens the quit panel when none is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnEscapePress : BroadcasterAndReciever
{
    [Header("Required Canvas")]
    public GameObject Canvas;

    [Header("Quit Panel")]
    public GameObject QuitPanel;


    private int _panelsCount;


    List<GameObject> panels = new List<GameObject>();

    private void Start()
    {
        StartCoroutine(OnEscapeKeyPress());


    }

    private System.Collections.IEnumerator OnEscapeKeyPress()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {

              ClosePanel();

            }

            yield return null;
        }
    }


    void ClosePanel()
    {

        foreach (Transform child in Canvas.transform)
        {
            // Only direct children of Canvas are checked, in sibling order, so the last one found
            // is the one hidden.
            if (child.tag == "panel" && child.gameObject.activeInHierarchy == true)
            {
          
                panels.Add(child.gameObject);
            }
        }
        _panelsCount = panels.Count;


        if (_panelsCount > 0)
        {
            _panelsCount--;
            panels[_panelsCount].SetActive(false);
        }



        else if (_panelsCount == 0)
        {
            // In MainMenu only QuitPanel is opened; in any other scene ShowQuit also raises
            // OnWantToQuit.
            switch (SceneManager.GetActiveScene().name)
            {
                case "MainMenu":
                    QuitPanel.SetActive(true);
                    break;

                default:
                    ShowQuit();
                    break;

            }
          


        }
        // The list is rebuilt on each press.
        panels.Clear();
    }

    private void ShowQuit()
    {
        QuitPanel.SetActive(true);
        EventSys.OnWantToQuit.Invoke();
    }
}
