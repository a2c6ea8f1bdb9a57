/// <summary>
/// The part of the rider a ring-the-bell challenge names; challengeController doesn't read it.
/// </summary>
public enum PlayerPart
{
}
