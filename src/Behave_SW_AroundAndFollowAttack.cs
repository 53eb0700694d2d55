// A monster brain of kind AroundAndFollowAttack (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_AroundAndFollowAttack : MonsterBrain
{
}
