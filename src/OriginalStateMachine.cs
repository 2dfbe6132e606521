/*
 * Generic MonoBehaviour base in which assigning CurrentState calls ExitState on the old state and
 * then EnterState on the new one, and each Update passes the current state to UpdateState.
 */
using UnityEngine;


public class OriginalStateMachine<T> : MonoBehaviour
{
	private T m_currentState;
	public T CurrentState
	{
		get { return m_currentState; }
		set
		{
			ExitState(m_currentState);      
			m_currentState = value;
			EnterState(m_currentState);     
		}
	}
	protected virtual void ExitState(T state) { }
	protected virtual void EnterState(T state) { }
	protected virtual void UpdateState(T state) { }

    protected void Update()
    {
        UpdateState(m_currentState);
    }
}
