/// <summary>
/// Abstract state with Enter, Execute and Exit hooks, each applied to an entity of type T.
/// </summary>
public abstract class FSMState<T>
{
    public abstract void Enter(T entity);
    public abstract void Execute(T entity);
    public abstract void Exit(T entity);
    protected FSMState() { }
}
