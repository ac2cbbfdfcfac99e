/*
 * Lazily created shared flags: Lock is set by the effect controllers, Pause holds slides, and Stop
 * ends their coroutines.
 */
namespace DORDAVIO.Utils {
    public class GameState {
public GameState() {
}

private static GameState _me = null;
public static GameState Instance {
            get {
        _me = (_me == null) ? new GameState() : _me;
        return _me;
}
}

        public bool Lock = false;
        public bool Pause = false;
        public bool Stop = false;
    }
}
