/*
 * A button with a caption and an icon that hands its payload to buttonClickedEvent on click.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class QuestionButton : MonoBehaviour
{
  public Text captionText;
  public Image iconImage;

  public Questions.ButtonClicked buttonClickedEvent;
  public string payload;
  
  public string caption
  {
    get { return captionText.text; }
    set { captionText.text = value; }
  }

  public string image
  {
    get { return _image; }
    set
    {
      _image = value;
      // Loads "Sprites/<value>" from Resources and falls back to "Sprites/question_mark" when that
      // returns null.
      string filename = Path.Combine("Sprites", value);
      Sprite sprite = Resources.Load<Sprite>(filename);
      if (sprite == null)
      {
        sprite = Resources.Load<Sprite>("Sprites/question_mark");
      }
      
      iconImage.sprite = sprite;
    }
  }
  
  public void OnClick ()
  {
    if (buttonClickedEvent != null)
      buttonClickedEvent(this.payload);
  }

  string _image;
}
