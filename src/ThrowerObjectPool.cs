// The projectiles of a Thrower, on the thrower itself.
public class ThrowerObjectPool : ObjectPool {
}
