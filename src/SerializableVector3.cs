/// <summary>
/// A recorded position, each component stored as int16 (fixed point, see animationRecorder).
/// </summary>
[System.Serializable]
public struct SerializableVector3
{
	public short x;
	public short y;
	public short z;
}
