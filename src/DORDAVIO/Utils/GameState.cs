namespace DORDAVIO.Utils {
    /// <summary>
    /// Shared flags read by the move and rotate controllers: Stop ends their loops, Pause freezes
    /// sliding only, and Lock marks the board as busy.
    /// </summary>
    public class GameState {
public GameState() {
}

private static GameState _me = null;
public static GameState Instance {
            get {
        var g = (_me == null)
            ? new GameState()
            : _me;
        _me = g;
        return g;
}
}

        public bool Lock = false;
        public bool Pause = false;
        public bool Stop = false;
    }
}
