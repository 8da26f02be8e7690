/// <summary>
/// Receiver side paired with IObservable; OnNotify carries no data.
/// </summary>
public interface IObserver
{
    void OnNotify();
}
