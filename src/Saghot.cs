/// <summary>
/// A boss that keeps SummonBoss's behaviour unchanged and adds nothing of its own.
/// </summary>
public class Saghot : SummonBoss {
}
