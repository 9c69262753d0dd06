/*
 * Turns a multiline window into a keyboard menu. Arrow keys move the selected line, Space or
 * Return passes the selected text to Accept, and Escape calls Cancel. In DualColumn mode lines are
 * laid out in pairs: even indexes on the left, padded to ColumnWidth, and odd indexes on the
 * right. Up and down then move by two, and left and right switch columns. MinSelection is the
 * lowest index the cursor can reach, which keeps leading lines unselectable. When CanReceiveInput
 * is false, keys are ignored and the blinking cursor is hidden.
 */
using UnityEngine;
using System;
using System.Text;
using UnityEngine.UI;

namespace PixGUI
{
    public class SelectionWindow : MultilineWindow
    {

        public Action Cancel;
        public Action<string> Accept;
        public bool DualColumn;
        public bool CanReceiveInput = true;
        public int ColumnWidth;
        /// <summary>
        /// The lowest index that arrow keys and Accept treat as selectable.
        /// </summary>
        public int MinSelection;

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

        protected override void calcBlink()
        {
            if (BlinkSpeed > 0 && _selectedLine >= 0)
            {
                // While input is disabled, newBlink is always false, so the selected line shows
                // padding instead of the cursor.
                bool newBlink = (((int)(Time.time / BlinkSpeed)) % 2 == 0 && CanReceiveInput);
                if (newBlink != blinkOn)
                {
                    blinkOn = newBlink;
                    recalcText();
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Only one key is handled per frame, checked in this order.
            calcBlink();
            if (CanReceiveInput)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // A move below MinSelection is refused. For example, in dual column with
                    // MinSelection 2, a move up from index 3 targets 1 and is rejected.
                    int newValue = DualColumn ? _selectedLine - 2 : _selectedLine - 1;
                    if (newValue >= MinSelection)
                    {
                        _selectedLine = newValue;
                        recalcText();
                    }
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    // A move past the last line is refused, so in dual column the bottom row stays
                    // put even when the other column holds more entries.
                    int newValue = DualColumn ? _selectedLine + 2 : _selectedLine + 1;
                    if (newValue < TextLines.Length)
                    {
                        _selectedLine = newValue;
                        recalcText();
                    }
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    // Right moves only from an even (left-column) index that has a right
                    // neighbour. With 5 lines, index 4 stays put.
                    if (_selectedLine % 2 == 0 && _selectedLine < TextLines.Length - 1)
                    {
                        _selectedLine += 1;
                        recalcText();
                    }
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    // Left moves only from an odd (right-column) index, and the check keeps the
                    // new index at MinSelection or above.
                    if (_selectedLine % 2 == 1 && _selectedLine > MinSelection)
                    {
                        _selectedLine -= 1;
                        recalcText();
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
                {
                    // No accept fires while the selection is below MinSelection, which includes
                    // the unselected value -1 whenever MinSelection is 0 or more.
                    if (_selectedLine >= MinSelection && Accept != null)
                    {
                        Accept(TextLines[_selectedLine]);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Escape))
                {
                    if (Cancel != null)
                    {
                        Cancel();
                    }
                }

            }
        }

        protected override void recalcText()
        {
            StringBuilder sb = new StringBuilder();
            string currCursor = (blinkOn || BlinkSpeed == 0) ? Cursor : CursorPadding;
            if (DualColumn)
            {
                // Each pass writes one row: the left entry padded to ColumnWidth characters, then
                // the right entry with a newline if it exists. With an odd count, the last row has
                // no trailing newline.
                for (int i = 0; i < TextLines.Length; i += 2)
                {
                    string line = string.Format("{0}{1}", (_selectedLine == i ? currCursor : CursorPadding), TextLines[i]);
                    sb.Append(line.PadRight(ColumnWidth));
                    if (i + 1 < TextLines.Length)
                    {
                        line = string.Format("{0}{1}\n", (_selectedLine == i + 1 ? currCursor : CursorPadding), TextLines[i + 1]);
                        sb.Append(line);
                    }
                }
            }
            else
            {
                for (int i = 0; i < TextLines.Length; i++)
                {
                    string line = string.Format("{0}{1}\n", (_selectedLine == i ? currCursor : CursorPadding), TextLines[i]);
                    sb.Append(line);
                }
            }

            DisplayText.text = sb.ToString();

            if (ResizeOnTextChange)
            {
                resizeToText();
            }
        }

        protected override void resizeToText()
        {
            // Dual-column rows round up, so 5 lines make 3 rows.
            int numRows = DualColumn ? (TextLines.Length + 1) / 2 : TextLines.Length;
            float newHeight = HeightPadding + (numRows) * AddedHeightPerLine;
            Border.rectTransform.sizeDelta = new Vector2(Border.rectTransform.sizeDelta.x, newHeight);
        }
    }
}
