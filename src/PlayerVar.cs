//Codigo correlativo al script Player1Movement.cs este solamente hereda el speed al script de movimiento
using UnityEngine;

/// <summary>
/// Shared settings read once in each movement script's Start.
/// </summary>
public class PlayerVar : MonoBehaviour{
    public float speed = 10f;

    /// <summary>
    /// Nothing shown reads movCd.
    /// </summary>
    public float movCd = 0.1f;
}
