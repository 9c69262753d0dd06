/*
 * Renders an array of text lines into the window's Text component. The selected line gets a cursor
 * prefix and every other line gets padding. Each changing member (NumLines, SetAllLines, SetLine,
 * AddLine, SelectedLine) rebuilds the display through the virtual recalcText, which subclasses
 * replace. Update switches the cursor between Cursor and CursorPadding at BlinkSpeed while a line
 * is selected. When ResizeOnTextChange is set, the height follows the line count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;

namespace PixGUI
{
    public class MultilineWindow : Window
    {
        [SerializeField]
        protected string[] TextLines;
        /// <summary>
        /// A value of -1 means no line is selected, which also stops the cursor from blinking.
        /// </summary>
        [SerializeField]
        protected int _selectedLine = -1;

        /// <summary>
        /// Prefix for unselected lines, and for the selected line during the blink's off phase. It
        /// is normally as wide as Cursor so that text stays aligned.
        /// </summary>
        public string CursorPadding;
        public string Cursor;
        public float BlinkSpeed;
        protected bool blinkOn;

        private void Awake()
        {
            Border = GetComponent<Image>();
            DisplayText = GetComponentInChildren<Text>();
        }

        // Use this for initialization
        void Start()
        {
            recalcText();
        }

        // Update is called once per frame
        void Update()
        {
            calcBlink();
        }

        /// <summary>
        /// Virtual so that subclasses can change when the cursor shows; SelectionWindow and
        /// TextArea override it.
        /// </summary>
        protected virtual void calcBlink()
        {
            if (BlinkSpeed > 0 && _selectedLine >= 0)
            {
                // The phase flips every BlinkSpeed seconds. For example, with a speed of 0.5, time
                // 1.2 gives period 2, so blinkOn is true. Text is rebuilt only when the phase
                // changes.
                bool newBlink = ((int)(Time.time / BlinkSpeed)) % 2 == 0;
                if (newBlink != blinkOn)
                {
                    blinkOn = newBlink;
                    recalcText();
                }
            }
        }

        #region monobehaviour defaults

        /// <summary>
        /// Changing the count keeps existing lines up to the new length and fills added slots with
        /// empty strings. Setting the same count does nothing, not even a redraw.
        /// </summary>
        public int NumLines
        {
            get { return TextLines.Length; }
            set
            {
                if (value != TextLines.Length)
                {
                    string[] newLines = new string[value];
                    for (int i = 0; i < newLines.Length; i++)
                    {
                        if (i < TextLines.Length)
                        {
                            newLines[i] = TextLines[i];
                        }
                        else
                        {
                            newLines[i] = string.Empty;
                        }
                    }

                    TextLines = newLines;
                    recalcText();
                }
            }
        }

        /// <summary>
        /// A null or empty title adds no line, so lines start at index 0. Otherwise the title takes
        /// index 0 and every line shifts by one.
        /// </summary>
        public void SetAllLines(List<string> lines, string title)
        {
            // +1 for the title
            int titleOffset = string.IsNullOrEmpty(title) ? 0 : 1;
            int numLines = lines.Count + titleOffset;
            // The array is reused when its length already matches, and in that case every slot is
            // overwritten below.
            if (TextLines.Length != numLines)
            {
                TextLines = new string[numLines];
            }

            if (!string.IsNullOrEmpty(title))
            {
                TextLines[0] = title;
            }

            for (int i = 0; i < lines.Count; i++)
            {
                TextLines[i + titleOffset] = lines[i];
            }

            recalcText();
        }

        public void SetLine(int index, string line)
        {
            TextLines[index] = line;
            recalcText();
        }

        public string GetLine(int index)
        {
            return TextLines[index];
        }

        /// <summary>
        /// Grows by one through NumLines, which already redraws, and SetLine then fills the new
        /// last slot and redraws again.
        /// </summary>
        public void AddLine(string line)
        {
            NumLines++;
            SetLine(TextLines.Length - 1, line);
        }

        /// <summary>
        /// Setting the same value skips the redraw. No range check is made, so an index outside
        /// TextLines just shows no cursor.
        /// </summary>
        public int SelectedLine
        {
            get { return _selectedLine; }
            set
            {
                if (_selectedLine != value)
                {
                    _selectedLine = value;
                    recalcText();
                }
            }
        }




        #endregion

        protected virtual void recalcText()
        {
            StringBuilder sb = new StringBuilder();
            // A BlinkSpeed of 0 shows the cursor steadily; otherwise it follows the blink phase.
            string currCursor = (blinkOn || BlinkSpeed == 0) ? Cursor : CursorPadding;
            for (int i = 0; i < TextLines.Length; i++)
            {
                // Every line, including the last, ends with a newline.
                string line = string.Format("{0}{1}\n", (_selectedLine == i ? currCursor : CursorPadding), TextLines[i]);
                sb.Append(line);
            }

            DisplayText.text = sb.ToString();

            if (ResizeOnTextChange)
            {
                resizeToText();
            }
        }

        protected override void resizeToText()
        {
            // Height is padding plus a fixed amount per line. With the Window defaults and 3
            // lines, that is 8 + 3 × 60 = 188.
            float newHeight = HeightPadding + TextLines.Length * AddedHeightPerLine;
            Border.rectTransform.sizeDelta = new Vector2(Border.rectTransform.sizeDelta.x, newHeight);
        }
    }
}
