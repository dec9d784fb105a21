/*
 * Adds a back action to the end of UIManager.action on enable and removes the last entry on
 * disable. With no persistent listeners the action hides this object; otherwise it invokes
 * function. Enables and disables must nest in stack order.
 */
using UnityEngine;
using UnityEngine.Events;

public class getfuntion : MonoBehaviour
{
    public UnityEvent function;

    private void OnEnable()
    {
        if (function.GetPersistentEventCount() == 0)
        {
            UIManager.action.Add(delegate ()
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            UIManager.action.Add(delegate ()
            {
                function.Invoke();
            });
        }
    }

    private void OnDisable()
    {
        UIManager.action.RemoveAt(UIManager.action.Count - 1);
    }
}
