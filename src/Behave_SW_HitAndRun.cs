// A monster brain of kind HitAndRun (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_HitAndRun : MonsterBrain
{
}
