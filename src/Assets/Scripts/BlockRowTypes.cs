/// <summary>
/// Block movement styles chosen per difficulty, plus a draw callback that takes the moved distance.
/// </summary>
public enum BlockMoveType
{
    normal,
    perspective,
    cross
}

internal delegate void DrawBlockDelegate(float movedDistance);
