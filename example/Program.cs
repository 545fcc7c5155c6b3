// Plays the Unity player's part for the game's scene: creates its objects with their components,
// in the scene's order, then runs frames of 0.1 s for the seconds given (60 by default).
using ClickerCore;
using UnityEngine;

int seconds = args.Length > 0 ? int.Parse(args[0]) : 60;

new GameObject("SoomlaStart").AddComponent<SoomlaStart>();
new GameObject("GameController").AddComponent<GameController>();
new GameObject("MerchantController").AddComponent<MerchantController>();
new GameObject("BlessedBuildingController").AddComponent<BlessedBuildingController>();
new GameObject("MascottManager").AddComponent<MascottManager>();
new GameObject("DialogsController").AddComponent<DialogsController>();
new GameObject("MascottController").AddComponent<MascottController>();

for (int frame = 0; frame < seconds * 10; frame++)
    Engine.Step(0.1f);
