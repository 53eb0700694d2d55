// A monster brain of kind HealthAndRun (MonsterBrain.MonstersBrainID); it walks as MonsterBrain does.
public class Behave_SW_HealthAndRun : MonsterBrain
{
}
