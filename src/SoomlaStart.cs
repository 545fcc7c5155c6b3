using System;
using System.IO;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// Starts the store, and keeps the first day of play, by which the merchant spaces its ads.
/// </summary>
public class SoomlaStart : MonoBehaviour
{
    private static DateTime firstDayOfPlay;

    void Awake()
    {
        SoomlaStore.Initialize(new SoomlaAssets());

        string path = Application.persistentDataPath + "/firstday.gd";
        if (!File.Exists(path))
            File.WriteAllText(path, DateTime.Today.Ticks.ToString());
        firstDayOfPlay = new DateTime(long.Parse(File.ReadAllText(path)));
    }

    /// <summary>
    /// Whole days from the first day of play to today, 0 on the first day.
    /// </summary>
    public static int DaysOfPlay()
    {
        return (DateTime.Today - firstDayOfPlay).Days;
    }
}
