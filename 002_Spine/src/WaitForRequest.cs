using UnityEngine;

/// <summary>
/// Custom yield that keeps a coroutine waiting until the reply handler hands over the result with
/// SetResultData.
/// </summary>
public class WaitForRequest<T> : CustomYieldInstruction
{
    private bool _done;

    public T ResultData { get; private set; }

    public override bool keepWaiting { get { return !_done; } }

    public void SetResultData(T data)
    {
        ResultData = data;
        _done = true;
    }
}
