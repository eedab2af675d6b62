using TcpNet;
using UnityEngine;

/// <summary>
/// This class has no behaviour; every Unity message it defines is empty.
/// </summary>
public class cs_lottery_manager : MonoBehaviour
{
    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
