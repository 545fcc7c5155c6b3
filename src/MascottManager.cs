using UnityEngine;

/// <summary>
/// The mascot on screen. No renderer is here, so each of its moves and remarks is printed.
/// </summary>
public class MascottManager : MonoBehaviour
{
    public void Stop()
    {
        print("Mascot stops");
    }

    public void FromLeft()
    {
        print("Mascot walks in from the left");
    }

    public void FromRight()
    {
        print("Mascot walks in from the right");
    }

    public void MoveIn()
    {
        print("Mascot moves in");
    }

    public void Say(string text)
    {
        print("Mascot: " + text);
    }
}
