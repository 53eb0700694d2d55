// An animation a skill makes its role play (RS_CatClaw keeps one a strike); set per skill in the scene.
public class Actions
{
}
