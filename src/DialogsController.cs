/*
 * Builds one fixed table of mascot lines keyed by DialogType when the component is constructed,
 * and Say draws one of them at random. Every type except None gets exactly two lines. Say
 * therefore throws for None, which has no entry. The Dialogs property hands out the same
 * dictionary, so a change made through it alters what Say returns.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the mascot's lines for each dialog type and picks one of them at random.
/// </summary>
public class DialogsController : MonoBehaviour
{
    /// <summary>
    /// Filled by the field initialiser at construction, before Awake, so the lines exist as soon as
    /// the component does.
    /// </summary>
    private Dictionary<DialogType, List<MascottDialog>> dialogs = CreateDialogs();
    public Dictionary<DialogType, List<MascottDialog>> Dialogs { get { return dialogs; } }

    public string Say(DialogType type)
    {
        // The indexer throws KeyNotFoundException for a type with no entry, such as None.
        List<MascottDialog> lines = dialogs[type];
        // Random.Range excludes its upper bound, so the index runs 0 to Count − 1; with two lines
        // each has a 50% chance.
        return lines[Random.Range(0, lines.Count)].Text;
    }

    #region CreateData
    private static Dictionary<DialogType, List<MascottDialog>> CreateDialogs()
    {
        Dictionary<DialogType, List<MascottDialog>> dialogs = new Dictionary<DialogType, List<MascottDialog>>();

        // Dictionary.Add throws on a repeated key, so each type may be added only once.
        dialogs.Add(DialogType.GeneralOpening, new List<MascottDialog> {
            CreateDialog("Welcome back! Tap away, this street pays well."),
            CreateDialog("Nice place. Let's make some gold here!") });

        dialogs.Add(DialogType.Fighting, new List<MascottDialog> {
            CreateDialog("Keep tapping, the zombies are going down!"),
            CreateDialog("Faster! The cops can't hold them forever!") });

        dialogs.Add(DialogType.Opponents, new List<MascottDialog> {
            CreateDialog("Zombies took this place. Send the cops in!"),
            CreateDialog("Clear out these zombies before we build here.") });

        dialogs.Add(DialogType.NotBuilded, new List<MascottDialog> {
            CreateDialog("Nothing here yet. Build it to start earning."),
            CreateDialog("An empty lot. Save up some gold and build!") });

        dialogs.Add(DialogType.Tappers, new List<MascottDialog> {
            CreateDialog("Upgrade the people here to earn more gold."),
            CreateDialog("Every tap counts. Keep going!") });

        dialogs.Add(DialogType.Soldiers, new List<MascottDialog> {
            CreateDialog("Train the cops to hit the zombies harder."),
            CreateDialog("Stronger cops mean shorter fights.") });

        dialogs.Add(DialogType.Gym, new List<MascottDialog> {
            CreateDialog("A workout at the gym makes every building stronger."),
            CreateDialog("No pain, no gain! The gym boosts all your people.") });

        dialogs.Add(DialogType.Achievements, new List<MascottDialog> {
            CreateDialog("Check your achievements, medals bring bonuses."),
            CreateDialog("Gold medals mean bigger multipliers!") });

        dialogs.Add(DialogType.Fireman, new List<MascottDialog> {
            CreateDialog("The firemen bless a new building every 45 seconds."),
            CreateDialog("Tap the blessed building for extra power!") });

        dialogs.Add(DialogType.Townhall, new List<MascottDialog> {
            CreateDialog("Prestige at the town hall to multiply your gold."),
            CreateDialog("Gems take you to the next prestige level.") });

        dialogs.Add(DialogType.DoubleCoins, new List<MascottDialog> {
            CreateDialog("Double coins! Tap as fast as you can!"),
            CreateDialog("Everything pays twice right now!") });

        return dialogs;
    }

    /// <summary>
    /// Only Text is set; any other member of MascottDialog keeps its default.
    /// </summary>
    private static MascottDialog CreateDialog(string text)
    {
        MascottDialog dialog = new MascottDialog();
        dialog.Text = text;
        return dialog;
    }
    #endregion
}
