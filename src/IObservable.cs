/// <summary>
/// Subject side paired with IObserver; RemoveObserver takes no observer argument.
/// </summary>
public interface IObservable
{
    void AddObserver(IObserver observer);
    void RemoveObserver();
    void NotifyObservers();
}
