/// <summary>
/// Nine-square require codes: the codes the server sends in a require packet run below none, and
/// the client sends sitDown and requireBonusGameScene as slot action types.
/// </summary>
public enum RequestCode
{
    sitDownFinish = 0,
    standUpFinish = 1,
    sitDown = 2,
    openBonusGameSceneAgain = 3,
    requireBonusGameScene = 4,
    isBuyStateQualification = 5,
    updateIsBuyStateQualification = 6,
    DoMachineStopActionDone = 7,
    none = 8,
}
