// A monster brain of kind BossAroundAndAttack (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_BossAroundAndAttack : MonsterBrain
{
}
