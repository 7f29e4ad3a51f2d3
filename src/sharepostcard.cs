/*
 * Sets up and shares a postcard image for six specific scenes. Start sets a ping-pong rotation on
 * ButtonShare, maps the active scene name to a level from 1 to 6 and shows that level's sprite
 * from the refimage component. In any other scene this object is deactivated. SharePostcard copies
 * the same sprite into a PNG in the temporary cache folder and hands the file to NativeShare.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class sharepostcard : MonoBehaviour
{
    /// <summary>
    /// level selects which of refimage1 to refimage6 both methods use; it starts at 1 and Start
    /// sets it from the scene name.
    /// </summary>
    private int level = 1;

    void Start()
    {
        string scene = SceneManager.GetActiveScene().name;

        iTween.RotateBy(GameObject.Find("ButtonShare"), iTween.Hash("z", 0.1f, "looptype", "pingPong", "time", 1.5f, "easetype", "easeInOutSine"));

        var shareImage = GameObject.Find("ShareImage");

        if (scene.Equals("Robot1"))
        {
            level = 1;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage1;
        }
        else if (scene.Equals("Robot22"))
        {
            level = 2;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage2;
        }
        else if (scene.Equals("Robot41"))
        {
            level = 3;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage3;
        }
        else if (scene.Equals("Robot43"))
        {
            level = 4;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage4;
        }
        else if (scene.Equals("Robot59"))
        {
            level = 5;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage5;
        }
        else if (scene.Equals("Robot19"))
        {
            level = 6;
            shareImage.GetComponent<Image>().sprite = shareImage.GetComponent<refimage>().refimage6;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SharePostcard()
    {
        if (level < 1 || level > 6)
        {
            return;
        }

        var images = GameObject.Find("ShareImage").GetComponent<refimage>();
        Sprite sprite;
        switch (level)
        {
            case 1: sprite = images.refimage1; break;
            case 2: sprite = images.refimage2; break;
            case 3: sprite = images.refimage3; break;
            case 4: sprite = images.refimage4; break;
            case 5: sprite = images.refimage5; break;
            default: sprite = images.refimage6; break;
        }

        // Only the sprite's textureRect is copied, since the sprite may occupy part of a larger
        // texture; GetPixels requires that texture to be readable.
        var texture = new Texture2D((int)sprite.textureRect.width, (int)sprite.textureRect.height);
        Color[] pixels = sprite.texture.GetPixels(
            (int)sprite.textureRect.x,
            (int)sprite.textureRect.y,
            (int)sprite.textureRect.width,
            (int)sprite.textureRect.height);
        texture.SetPixels(pixels);
        texture.Apply();

        string path = Path.Combine(Application.temporaryCachePath, "postcard.png");
        // The same file name is overwritten on each share, and the texture is destroyed right
        // after encoding because only the PNG bytes are needed.
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Destroy(texture);

        new NativeShare()
            .AddFile(path, null)
            .SetSubject("Synthwave Escape")
            .SetText("Synthwave Escape - available on the App Store & Google Play. http://www.synthwave-studio.example/synthwaveescape")
            .Share();
    }

    void Update()
    {
    }
}
