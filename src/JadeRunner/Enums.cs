namespace JadeRunner
{
    /// <summary>
    /// The seasons in the order DayCycle advances them.
    /// </summary>
    public enum SeasonType { Summer, Fall, Winter, Spring }

    /// <summary>
    /// The phases of one day, in the order DayCycle loops them.
    /// </summary>
    public enum Cycle { Day, Sunset, Night, Sunrise }

    public enum FloorType { Solid, Left, Right, Both, None }

    public enum BlockType { Normal, BigVert, SmallVert, BigHorizontal, SmallHorizontal, ShiftUp, ShiftDown, Dissolve, SeeSaw }

    public enum BlockTextureType { SmallBlock, MedBlock, LargeBlock, ShortPlatform, LongPlatform, Log }

    public enum PlatformSetType { None, Straight, StairsUp, StairsUpDown, UpDown, ShortJump, LongJump, SOS, OSO, TwoPaths }

    public enum PopupType { ButterflyCount, PowerupCount, Awardment }

    public enum CollisionDirection { Top, Bottom, Left, Right }

    /// <summary>
    /// Play runs the level and its input; Menu leaves the screens alone in charge.
    /// </summary>
    public enum GameState { Menu, Play }

    public enum FadeMode { None, FadeIn, FadeOut }

    public enum MouseButton { None, LeftButton, RightButton }

    /// <summary>
    /// The powerups; the saved list is sorted by this order.
    /// </summary>
    public enum PowerupType { ButterflyWings, DoubleScore, FairyAlly, MonarchSong, PowerSwatter, SideKick, SpeedBoost, WaspRepellant }
}
