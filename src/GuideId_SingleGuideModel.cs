/*
 * Starts this guide only when the user's guideId bit flags already contain guideOverId but not
 * this guide's own guideId.
 */
using UnityEngine;

public class GuideId_SingleGuideModel : SingleGuideModel
{
    public GameEnum.GuideID guideOverId = GameEnum.GuideID.GUIDE_BATTLE_OPERATE;
    public override void OnStart()
    {
        LobbyUserInfo info = UserDataHelper.GetPrivateUserData();

        if ((info.guideId & (int)guideOverId) == (int)guideOverId && (info.guideId & (int)guideId) != (int)guideId)
        {
            StartGuide();
        }
    }

}
