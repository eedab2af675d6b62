/// <summary>
/// What cs_activity_manager asks of an activity event: open it, go to the game it points at,
/// collect its reward and finish the collection, leave it, refresh its data and check it when its
/// button is pressed.
/// </summary>
public interface cs_activity_interface
{
    void open(object[] param);
    void go(object[] param);
    void collect(object[] param);
    void collectComplete(object[] param);
    void leave();
    void updateData(object[] param);
    void check();
}
