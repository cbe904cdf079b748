/// <summary>
/// Holds movement tuning values. The speed is maxSpeed minus friction, so 6 when friction is zero.
/// </summary>
[System.Serializable]
public class PlayerParameters {
	public float friction;
	public float maxSpeed = 6;
	public float speedAccelerationOnGround = 30;
	public float speedAccelerationInAir = 15;

	public float speed {
		get {
			return maxSpeed - friction;
		}
	}
}
