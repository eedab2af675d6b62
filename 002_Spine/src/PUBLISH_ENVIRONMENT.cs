/// <summary>
/// Values of GameConfig.ENVIRONMENT, the server set a build talks to. CDN_PUBLISH is the release
/// set (2); the others are test sets.
/// </summary>
public enum PUBLISH_ENVIRONMENT
{
    CHT_INNER_TEST = 0,
    TEST = 1,
    CDN_PUBLISH = 2,
    TEST_NEW = 3,
    TEST_NEW_02 = 4,
    TEST_NEW_03 = 5,
    TEST_MALL = 6,
}
