/*
 * Plays a queue of content items in a fixed number of lines. Text is revealed one character every
 * CharacterDelay seconds, Clear empties the lines, Pause waits for Return, Space or Escape while a
 * cursor blinks on the last line, and Special passes its payload to SpecialEventOccured.
 * AddContent enqueues an item and starts it at once if nothing is active. Update then advances the
 * current item each frame, and each finished item calls nextContent to take the next one. Text
 * items write into currentLine and advance it, and lines scroll up so the last line stays free for
 * the pause cursor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

namespace PixGUI
{
    /// <summary>
    /// labels are always going to be split into at least two lines, so well render at the 'addedheightperline' for each line
    /// </summary>
    public class TextArea : MultilineWindow
    {

        /// <summary>
        /// Receives the payload of each Special item. Until a handler is set, a Special item stays
        /// current.
        /// </summary>
        public Action<object> SpecialEventOccured;

        public enum ContentType
        {
            None = 0,
            Clear,
            Text,
            Pause,
            Special
        }

        /// <summary>
        /// The line count is fixed in Awake when TextLines is sized, so changing this field later
        /// does not resize the array.
        /// </summary>
        public int NumLines = 5;

        /// <summary>
        /// Seconds per revealed character; the reveal index is elapsed time divided by this value.
        /// </summary>
        public float CharacterDelay = 0.5f;

        /// <summary>
        /// Index of the line that the current text item appends to.
        /// </summary>
        private int currentLine;

        /// <summary>
        /// A struct, so currentContent is held by value and progress is updated on that copy, not
        /// on the queued entry.
        /// </summary>
        private struct Content
        {
            public ContentType Type;
            public int progress;
            public object payload;
        }

        /// <summary>
        /// Set when an item becomes current; text reveal timing is measured from here.
        /// </summary>
        private float contentAppearedTimestamp;

        private Queue<Content> messaging;

        private Content currentContent;

        private void Awake()
        {
            Border = GetComponent<Image>();
            DisplayText = GetComponentInChildren<Text>();

            messaging = new Queue<Content>();
            // Type None marks the idle state, which AddContent checks to decide whether to start a
            // new item at once.
            currentContent = new Content { Type = ContentType.None };

            TextLines = new string[NumLines];
            for (int i = 0; i < NumLines; i++)
            {
                TextLines[i] = string.Empty;
            }
        }

        /// <summary>
        /// Items run in the order they were added.
        /// </summary>
        public void AddContent(ContentType type, object payload)
        {
            messaging.Enqueue(new Content { Type = type, progress = 0, payload = payload });

            if (currentContent.Type == ContentType.None)
            {
                nextContent();
            }
        }

        // Update is called once per frame
        void Update()
        {
            processCurrentContent();

        }

        private void processCurrentContent()
        {
            switch (currentContent.Type)
            {
                case ContentType.Text:
                    processText();
                    break;
                case ContentType.Pause:
                    processPause();
                    break;
                case ContentType.Clear:
                    processClear();
                    break;
                // With no handler attached, the Special item stays current and every later item
                // waits behind it.
                case ContentType.Special:
                    if (SpecialEventOccured != null)
                    {
                        SpecialEventOccured(currentContent.payload);
                        nextContent();
                    }
                    break;
                default:
                    break;
            }
        }

        private void nextContent()
        {
            if (messaging.Count == 0)
            {
                currentContent = new Content { Type = ContentType.None };
            }
            else
            {
                currentContent = messaging.Dequeue();
                // Stamped before processing, so a text item starts with zero characters revealed.
                contentAppearedTimestamp = Time.time;
                // move lines up if necessary
                if (currentContent.Type == ContentType.Text && currentLine >= NumLines - 1)
                {
                    shiftLines();
                }
                // The new item is processed in the same call, so a chain of Clear items runs
                // through without waiting a frame.
                processCurrentContent();
            }
        }

        private void shiftLines()
        {
            currentLine--;
            // shift lines up
            for (int i = 0; i < NumLines - 2; i++)
            {
                TextLines[i] = TextLines[i + 1];
            }

            TextLines[NumLines - 2] = string.Empty;
            // The last line holds only the blink cursor, so it is set back to the current blink
            // state.
            TextLines[NumLines - 1] = (blinkOn ? Cursor : string.Empty);
            recalcText();

        }

        private void processText()
        {
            int currentChar = currentContent.progress;
            // Counts the characters due so far from elapsed time. For example, 1.3 s with a 0.5 s
            // delay gives 2; the count is clamped to the payload length below.
            int newChar = (int)((Time.time - contentAppearedTimestamp) / CharacterDelay);
            // The payload must be a string; any other payload gives null here and throws at
            // Length.
            string payload = currentContent.payload as string;
            if (newChar > payload.Length)
            {
                newChar = payload.Length;
            }

            if (newChar > 0)
            {
                // Appends only the characters added since the last frame, from progress up to
                // newChar.
                string newContent = payload.Substring(currentChar, newChar - currentChar);
                TextLines[currentLine] += newContent;

                recalcText();
            }

            currentContent.progress = newChar;

            // A finished text item moves on to the next line, and an empty string finishes on its
            // first frame.
            if (currentContent.progress >= payload.Length)
            {
                currentLine++;
                nextContent();
            }
            
        }

        private void processClear()
        {
            for (int i = 0; i < NumLines; i++)
            {
                TextLines[i] = string.Empty;
            }

            currentLine = 0;
            recalcText();
            nextContent();
        }

        /// <summary>
        /// Unlike the base version, the cursor is drawn as the last line's whole text, and it
        /// blinks whether or not a line is selected.
        /// </summary>
        protected override void calcBlink()
        {
            if (BlinkSpeed > 0)
            {
                bool localBlinkOn = ((int)(Time.time / BlinkSpeed)) % 2 == 0;
                if (localBlinkOn != blinkOn)
                {
                    blinkOn = localBlinkOn;
                    TextLines[NumLines - 1] = blinkOn ? Cursor : string.Empty;
                    recalcText();
                }
            }
        }

        private void processPause()
        {
            calcBlink();
            // Any of these keys ends the pause and clears the cursor line before moving on.
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
            {
                blinkOn = false;
                TextLines[NumLines - 1] = string.Empty;
                nextContent();
            }

            // Redraws every frame while paused, and once more after a key moves on.
            recalcText();
        }
    }
}
