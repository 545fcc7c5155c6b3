/*
 * Chooses and times the mascot's speech for the building on screen, using the MascottManager and
 * DialogsController found in Awake. Stage changes restart the Opening coroutine, which waits five
 * seconds, speaks, and then schedules SayBuilding. SayBuilding picks a line from the building's
 * state and reschedules itself, forming a loop. Each scheduling call cancels pending Invokes
 * first, so at most one SayBuilding is waiting at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;

public class MascottController : MonoBehaviour
{
    // Game object
    MascottManager mascott;
        
    // Backing fields
    private Building currentBuilding;
    private DialogsController dialogsController;

    // Unity Specific
    private void Awake()
    {
        this.mascott = FindObjectOfType<MascottManager>();
        this.dialogsController = FindObjectOfType<DialogsController>();
    }

    void Start () {
	}
	
    public void NextStage(Building building)
    {
        // Stopping coroutines first drops an Opening that is still waiting from an earlier stage,
        // so only the latest stage speaks.
        StopAllCoroutines();
        StartCoroutine(Opening(building));
        this.mascott.Stop();
        this.mascott.FromLeft();
    }

    public void PreviousStage(Building building)
    {
        StopAllCoroutines();

        StartCoroutine(Opening(building));
        this.mascott.Stop();
        this.mascott.FromRight();
    }

    public void MoveIn()
    {
        this.mascott.Stop();
        this.mascott.MoveIn();
    }

    public void Say(Building currentBuilding)
    {
        CancelInvoke();
        this.currentBuilding = currentBuilding;
        InvokeSay();
    }

    public void InstaSay(DialogType dialotype)
    {
        StopAllCoroutines();
        CancelInvoke();
        // Speaks at once and stops any pending opening, and then the building loop resumes.
        this.mascott.Say(dialogsController.Say(dialotype));
        InvokeSay();
    }
    
    private void InvokeSay(float time = 10f)
    {

        CancelInvoke();
        // The default 10 is a marker for a random delay: Random.Range with ints excludes the upper
        // bound, so the delay is 8 to 15 whole seconds. Any other time is used as given.
        if (time == 10f)
            Invoke("SayBuilding", UnityEngine.Random.Range(8, 16));
        else
            Invoke("SayBuilding", time);

    }

    // Coroutines
    IEnumerator Opening(Building building)
    {
        // Cancels the pending line so nothing is said during the five-second wait.
        CancelInvoke();
        currentBuilding = building;
        yield return new WaitForSeconds(5);
        currentBuilding = building;
        if (currentBuilding.Builded && currentBuilding.BuildingType == BuildingTypes.GENERAL)
        {
            string s = dialogsController.Say(DialogType.GeneralOpening);
            this.mascott.Say(s);
        }
        else
        {
            SayBuilding();
        }
        
        InvokeSay();
    }

    // Methodes
    private void SayBuilding()
    {
        DialogType type = DialogType.None;
        // Opponents still standing take priority, with a fighting line during a fight. A built
        // building of a type not in the switch leaves None, so nothing is said but the loop
        // continues.
        if (!currentBuilding.Opponents.Destroyed) 
        {

            if (GameController.GameState == GameState.FIGHT)
                type = DialogType.Fighting;
            else
                type = DialogType.Opponents;
        }
        else
        {
            if (!currentBuilding.Builded)
            {
                type = DialogType.NotBuilded;
            }
            else
            {
                switch (currentBuilding.BuildingType)
                {
                    case BuildingTypes.GENERAL:
                        type = DialogType.Tappers;
                        break;
                    case BuildingTypes.SOLDIERS_RESEARCH:
                        type = DialogType.Soldiers;
                        break;
                    case BuildingTypes.GENERAL_RESEARCH:
                        type = DialogType.Gym;
                        break;
                    case BuildingTypes.ACHIEVEMENTS:
                        type = DialogType.Achievements;
                        break;
                    case BuildingTypes.BLESSED:
                        type = DialogType.Fireman;
                        break;
                    case BuildingTypes.PRESTIGE:
                        type = DialogType.Townhall;
                        break;
                }
            }
        }

        // Double coins overrides every other choice.
        if (GameController.GameState==GameState.DOUBLE_COINS)
        {
            type = DialogType.DoubleCoins;
        }

        if (type != DialogType.None)
        {
            string text = dialogsController.Say(type);
            this.mascott.Say(text);
        }

        InvokeSay();
    }

}
