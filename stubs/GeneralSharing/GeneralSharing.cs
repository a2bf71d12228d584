// Stand-in for the GeneralSharing plug-in, a device share sheet, plain: it holds the picture to
// share.
using UnityEngine;

public class GeneralSharing : MonoBehaviour
{
    public static GeneralSharing Instance;

    public Texture2D MyImage;

    void Awake()
    {
        Instance = this;
    }
}
