/*
 * Base UI window that finds its Image border and child Text in Awake and exposes the text through
 * a virtual Text property. When ResizeOnTextChange is set, assigning Text resizes the border's
 * height from the number of lines.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PixGUI
{
    public class Window : MonoBehaviour
    {

        /// <summary>
        /// When false, text changes leave the border size as it is.
        /// </summary>
        public bool ResizeOnTextChange = true;
        protected Text DisplayText;
        protected Image Border;

        public float HeightPadding = 8;
        public float AddedHeightPerLine = 60;

        private void Awake()
        {
            Border = GetComponent<Image>();
            DisplayText = GetComponentInChildren<Text>();
        }

        /// <summary>
        /// Virtual so that subclasses can change how text is read or assigned.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return DisplayText.text;
            }

            set
            {
                DisplayText.text = value;
                if (ResizeOnTextChange)
                {
                    resizeToText();
                }
            }
        }

        /// <summary>
        /// The line count is the number of newlines plus one. For "a\nb" that is 2, giving a height
        /// of 8 + 2 × 60 = 128 with the default values.
        /// </summary>
        protected virtual void resizeToText()
        {
            // default resizing
            // count newlines
            int numLines = 1;
            string text = DisplayText.text;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    numLines++;
                }
            }

            float newHeight = HeightPadding + numLines * AddedHeightPerLine;
            Border.rectTransform.sizeDelta = new Vector2(Border.rectTransform.sizeDelta.x, newHeight);
        }
    }
}
