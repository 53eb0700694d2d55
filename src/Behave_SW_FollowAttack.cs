// A monster brain of kind FollowAttack (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_FollowAttack : MonsterBrain
{
}
