// A monster brain of kind ExplosionAndFollowAttack (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_ExplosionAndFollowAttack : MonsterBrain
{
}
