/*
 * Trench background that finds its root by path, hides it, then caches its Animation component and
 * three named children. ChangeScene dispatches event 211 with data from
 * FH2Tool.CreatFishMasterData(5), and GetBoneTransform exposes the first bone child's transform.
 */
using UnityEngine;

public class FH2BGTrench : FH2BackgroundBase
{
    /// <summary>
    /// Divisor for the time difference in SetRunTime.
    /// </summary>
    const float TOTAL_SCENE_LOOP_TIME = 53.9f;
    Animation _anim;

    GameObject _rollTop;
    GameObject _rollBone1;
    GameObject _rollBone2;

    public FH2BGTrench(string path)
    {
        _main = GameObject.Find(path);

        OnHide();

        // Runs after OnHide; GetComponent still finds components on an inactive object.
        _anim = _main.GetComponent<Animation>();

        _rollTop = GMethod.bindGameObject(_main, "scene06_a_02");
        _rollBone1 = GMethod.bindGameObject(_main, "scene06_bone_01");
        _rollBone2 = GMethod.bindGameObject(_main, "scene06_bone_02");
    }

    public void SetRunTime(long runTime)
    {
        long secDiffTime = runTime - FH2Data.serverTimeStamp;
        // Expresses the difference in loop lengths; for example, a difference of 539 gives 10.0.
        float aniStartTime = ((float)secDiffTime / TOTAL_SCENE_LOOP_TIME);
    }

    public override void ChangeScene()
    {
        FH2Event.DispatchEvent(211, FH2Tool.CreatFishMasterData(5));
    }

    public override void OnDestory() { }

    public override void ReState() {}

    public override void SetMainLevel(int level) {}

    public Transform GetBoneTransform()
    {
        return _rollBone1.transform;
    }
}
