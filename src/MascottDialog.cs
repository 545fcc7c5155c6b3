/*
 * Serializable dialog entry that pairs a line of text with a Unity AudioClip.
 */
using UnityEngine;
using System;

[Serializable]
public class MascottDialog
{
    public string Text { get; set; }
    public AudioClip Clip { get; set; }
}
