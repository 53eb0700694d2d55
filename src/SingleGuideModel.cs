// A stage that stands alone for one guide: guideId is that guide's bit in LobbyUserInfo.guideId.
public class SingleGuideModel : GuideModel
{
	public GameEnum.GuideID guideId;
}
