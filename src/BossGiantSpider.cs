/// <summary>
/// An empty SummonBoss subclass, so all its behaviour comes from SummonBoss.
/// </summary>
public class BossGiantSpider : SummonBoss {
}
