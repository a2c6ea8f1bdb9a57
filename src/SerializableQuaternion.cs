/// <summary>
/// A recorded rotation, each component stored as int16 (fixed point, see animationRecorder).
/// </summary>
[System.Serializable]
public struct SerializableQuaternion
{
	public short w;
	public short x;
	public short y;
	public short z;
}
