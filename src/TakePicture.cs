/*
 * Streams the default webcam onto this object's material from Start; Capture copies the current
 * frame into a new texture and shows it on PictureGameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TakePicture : MonoBehaviour
{
    private WebCamTexture webCamTexture;
    public GameObject PictureGameObject;

    void Start()
    {
        webCamTexture = new WebCamTexture();
        gameObject.GetComponent<Renderer>().material.mainTexture = webCamTexture;
        webCamTexture.Play();
    }

    /// <summary>
    /// The camera is released when this object goes, e.g. on a scene change.
    /// </summary>
    void OnDestroy()
    {
        webCamTexture.Stop();
    }

    public void Capture()
    {
        StartCoroutine(TakePhoto());
    }
    IEnumerator TakePhoto()
    {
        // Waiting for the end of the frame reads the pixels after rendering; each capture
        // allocates a fresh Texture2D at the camera's current width and height.
        yield return new WaitForEndOfFrame();
        Texture2D photo = new Texture2D(webCamTexture.width, webCamTexture.height);
        photo.SetPixels(webCamTexture.GetPixels());
        photo.Apply();
        PictureGameObject.GetComponent<Renderer>().material.mainTexture = photo;
    }
}
