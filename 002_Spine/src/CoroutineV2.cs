using System.Collections;
using Engine.CoroutineV2;

/// <summary>
/// Builds coroutines that run on the resident CoroutineExecutor: Single, Serial and Parallel wrap
/// routines, Action and WaitTime make timed steps; Start(owner) runs one and StopCoroutinesBy(owner)
/// stops all that owner started.
/// </summary>
public static class CoroutineV2
{
    public static BaseEnumerator Single(this IEnumerator routine)
    {
        return new RoutineEnumerator(routine);
    }

    public static BaseEnumerator Serial(params IEnumerator[] routines)
    {
        return new SerialEnumerator(routines);
    }

    public static BaseEnumerator Parallel(params IEnumerator[] routines)
    {
        return new ParallelEnumerator(routines);
    }

    public static BaseEnumerator Action(System.Action action, float time = 0f)
    {
        return new ActionEnumerator(action, time);
    }

    public static BaseEnumerator Action(System.Action<object[]> action, object[] param, float time = 0f)
    {
        return new ActionParamEnumerator(action, param, time);
    }

    public static BaseEnumerator WaitTime(float time)
    {
        return new WaitTimeEnumerator(time);
    }

    public static void StopCoroutinesBy(object owner, bool force = true)
    {
        CoroutineExecutor.instance.StopCoroutinesBy(owner, force);
    }
}
