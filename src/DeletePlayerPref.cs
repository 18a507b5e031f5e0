/*
 * Erases every stored PlayerPrefs key and value when this component starts.
 */
using UnityEngine;

[System.Serializable]
public class DeletePlayerPref: MonoBehaviour
{
    public virtual void Start()
    {
    	PlayerPrefs.DeleteAll();
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
