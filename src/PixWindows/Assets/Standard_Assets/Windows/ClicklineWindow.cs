/*
 * Shows a multiline window as a stack of buttons, one created from ButtonPrefab for each text
 * line, and passes the clicked line's text to the Accept callback. recalcText runs whenever the
 * base class changes lines; it resizes the button array to match TextLines and rewrites every
 * label. The two-argument AddLine appends through the base class, then enables or disables the
 * newest button and tints it. GoWide and GoSkinny set the width to one of two configured values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace PixGUI
{
    public class ClicklineWindow : MultilineWindow
    {

        /// <summary>
        /// Receives the text of the clicked line, not its index. With no listener set, a click only
        /// logs a warning.
        /// </summary>
        public Action<string> Accept;

        /// <summary>
        /// Tint for clickable lines; NotButtonColor tints the lines added as not clickable.
        /// </summary>
        public Color ButtonColor;
        public Color NotButtonColor;
        [SerializeField]
        protected GameObject[] Buttons;

        [SerializeField]
        protected GameObject ButtonPrefab;

        [SerializeField]
        private float goWideWidth = 600f;
        [SerializeField]
        private float goSkinnyWidth = 300f;


        /// <summary>
        /// Hides the base Awake, so the border and text lookups are repeated here for this type.
        /// </summary>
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

        protected override void recalcText()
        {

            // Existing buttons are kept by index, missing ones are created and surplus ones
            // destroyed. For example, going from 3 lines to 5 keeps buttons 0 to 2 and creates 3
            // and 4.
            if (Buttons.Length != TextLines.Length)
            {
                GameObject[] newButtons = new GameObject[TextLines.Length];
                for (int i = 0; i < Buttons.Length && i < newButtons.Length; i++)
                {
                    newButtons[i] = Buttons[i];
                }

                for (int i = Buttons.Length; i < newButtons.Length; i++)
                {
                    newButtons[i] = createButton(i);
                }

                for (int i = newButtons.Length; i < Buttons.Length; i++)
                {
                    Destroy(Buttons[i]);
                }

                Buttons = newButtons;
            }

            // set the button's text
            for (int i = 0; i < Buttons.Length; i++)
            {
                // Each button must have a child named "Text" with a Text component, or this lookup
                // fails.
                Text buttonText = Buttons[i].transform.FindChild("Text").GetComponent<Text>();
                buttonText.text = TextLines[i];
            }

            // Height is padding plus a fixed amount per line, applied to this object's Image.
            if (ResizeOnTextChange)
            {
                float newHeight = HeightPadding + TextLines.Length * AddedHeightPerLine;
                RectTransform rectTrans = GetComponent<Image>().rectTransform;
                rectTrans.sizeDelta = new Vector2(rectTrans.sizeDelta.x, newHeight);
            }
        }

        /// <summary>
        /// Called only from recalcText after TextLines has grown, so TextLines[i] already exists
        /// for the name.
        /// </summary>
        private GameObject createButton(int i)
        {
            GameObject newButton = Instantiate(ButtonPrefab);
            newButton.name = string.Format("Button {0} ({1})", i.ToString(), TextLines[i]);
            newButton.transform.SetParent(this.transform, false);
            Button button = newButton.GetComponent<Button>();

            // The lambda captures the index given at creation, so a button always reports whatever
            // line sits at that position, even after the text changes.
            button.onClick.AddListener(
                    () => { onButtonClicked(i); }
                );

            Text buttonText = newButton.transform.FindChild("Text").GetComponent<Text>();
            buttonText.rectTransform.localScale = Vector3.one;

            return newButton;
        }

        /// <summary>
        /// The index comes from a button's creation slot, which stays valid because surplus buttons
        /// are destroyed when lines shrink.
        /// </summary>
        private void onButtonClicked(int index)
        {
            if (Accept != null)
            {
                Accept(TextLines[index]);
            }
            else
            {
                Log.Warning("No Accept listener for button with index {0}, payload {1}", index, TextLines[index]);
            }
        }

        /// <summary>
        /// Only the width changes; the height set by recalcText is kept.
        /// </summary>
        public void GoWide()
        {
            Vector2 size = GetComponent<RectTransform>().sizeDelta;
            size.x = goWideWidth;
            GetComponent<RectTransform>().sizeDelta = size;
        }

        public void GoSkinny()
        {
            Vector2 size = GetComponent<RectTransform>().sizeDelta;
            size.x = goSkinnyWidth;
            GetComponent<RectTransform>().sizeDelta = size;
        }

        /// <summary>
        /// Buttons are destroyed and the array is emptied before NumLines is set to 0, so the
        /// recalcText run by that setter has nothing left to create or destroy.
        /// </summary>
        public void ClearLines()
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                Destroy(Buttons[i].gameObject);
            }

            Buttons = new GameObject[0];
            NumLines = 0;
            TextLines = new string[0];
        }

        public void AddLine(string line, bool clickable)
        {
            // The base AddLine runs recalcText, which creates the new button, so the last element
            // fetched next is that button.
            AddLine(line);
            Button b = Buttons[Buttons.Length - 1].GetComponent<Button>();
            b.enabled = clickable;
            b.GetComponent<Image>().color = (clickable ? ButtonColor : NotButtonColor);

        }
    }

}
