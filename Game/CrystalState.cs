/// <summary>
/// Shared VTSprite state object whose Enter, Execute and Exit hooks are all empty, so entering it
/// changes nothing on the sprite.
/// </summary>
public sealed class CrystalState : FSMState<VTSprite>
{
    public CrystalState() { }
    private static CrystalState instance = new CrystalState();
    public static CrystalState Instance
    {
        get
        {
            return instance;
        }
    }

    public override void Enter(VTSprite sprite)
    {
    }

    public override void Execute(VTSprite sprite)
    {
    }

    public override void Exit(VTSprite sprite)
    {
    }
}
