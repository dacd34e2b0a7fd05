/// <summary>
/// GangsterCS's states. The sub-state names are the enemy's animation clip names, in the order its
/// Random.Range calls pick from.
/// </summary>
public enum GangsterStateCS { None, Idle, Fighting, Hide, ReadyFight, FindingPlayer, RandomWalk, Reload, Die }

public enum IDLECS { None, idle, armed }

// The moving fire modes come first, then the standing ones.
public enum FIGHTINGCS { None, walk_shoot, run_shoot, shoot, crouch_shoot }

public enum DIECS { None, die, hit_to_die2 }

public enum READYFIGHTCS { None, idle, idle2 }

public enum HIDECS { None, walk, run }

public enum FINDINGPLAYERCS { None, walk, run }

public enum RANDOMWALKCS { None, walk, run }

public enum RELOADCS { None, run_reload, stand_reload, crouch_reload }
