/// <summary>
/// Declares two plain enums: six behaviour states and three billboard render modes.
/// </summary>
public enum Behavior
{
    idle,
    walk,
    run,
    wander,
    attack,
    dead
}

public enum RenderBillBoardType
{
    Normal,
    Horizontal,
    Vertical
}
