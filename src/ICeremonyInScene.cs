using UnityEngine;

/// <summary>
/// Scene type of the dance-group ceremony hall: ends the ceremony UI and maps a world point to the
/// screen.
/// </summary>
public abstract class ICeremonyInScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void HideCeremonyUI();
    public abstract Vector3 GetTransScreenPos(Vector3 pos);
}
