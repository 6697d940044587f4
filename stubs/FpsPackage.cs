// Stand-in for the FPS character package's components: only the members that the game sets. The
// package's movement, shooting and zombie AI are not rebuilt; the console host's typed commands call
// what it would call (zombiekillfun, Headshotcount, LevelFailedFun).
using UnityEngine;

public class CameraControl : MonoBehaviour { public bool thirdPersonActive; }

public class WeaponBehavior : MonoBehaviour { public int ammo, maxAmmo, bulletsLeft; }

public class HealthText : MonoBehaviour { public float healthGui; }

public class FPSPlayer : MonoBehaviour { public float hitPoints; }

/// <summary>Spawns zombies while enabled; the spawning itself is the package's and is not rebuilt.</summary>
public class NPCSpawner : MonoBehaviour { }
