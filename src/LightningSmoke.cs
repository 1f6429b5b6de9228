/// <summary>
/// Adds nothing: waits, swells and destroys itself as AttackSmoke does.
/// </summary>
[System.Serializable]
public class LightningSmoke : AttackSmoke
{
}
