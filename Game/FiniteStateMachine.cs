/// <summary>
/// Generic state holder that passes its owner to each state's Enter, Execute and Exit. ChageState
/// exits the old state before entering the new one, skipping null states, and Update executes only
/// the current state.
/// </summary>
public class FiniteStateMachine<T>
{
    private T owner;

    private FSMState<T> currentState;

    public FiniteStateMachine()
    {
        this.currentState = null;
    }

    public void Configure(T owner, FSMState<T> initialState)
    {
        this.owner = owner;
        this.ChageState(initialState);
    }

    public void Update()
    {
        if (currentState != null)
            currentState.Execute(this.owner);
    }

    public void ChageState(FSMState<T> newState)
    {
        if (currentState != null)
            currentState.Exit(this.owner);

        this.currentState = newState;

        if (currentState != null)
            currentState.Enter(this.owner);
    }
}
