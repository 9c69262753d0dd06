/*
 * A shared static list of message strings; nothing here adds or removes entries.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EventLogger
{
    public static List<string> messages = new List<string>();
}
