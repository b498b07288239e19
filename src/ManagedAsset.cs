/*
 * Names a resource by path and asset type; the generic form supplies equality and hashing, so two
 * instances for the same path and type match.
 */
using System;

public abstract class ManagedAsset
{
	public string Path { get; protected set; }
	public abstract Type Type { get; }
}

public class ManagedAsset<AssetType> : ManagedAsset where AssetType : UnityEngine.Object
{
    public ManagedAsset(string path)
    {
		Path = path;
    }

	public override Type Type { get { return typeof(AssetType); } }

	public override int GetHashCode()
	{
		int hashCode = Path.GetHashCode();

		// Multiplying by 397 before the XOR keeps the path and type hashes from cancelling each
		// other.
		hashCode = (hashCode*397) ^ typeof(AssetType).GetHashCode();

		return hashCode;
	}

	public override bool Equals(object otherObject)
	{
		ManagedAsset<AssetType> otherManagedAsset = otherObject as ManagedAsset<AssetType>;

		if (otherManagedAsset == null)
			return false;

		return otherManagedAsset.Path == Path;
	}

	public override string ToString()
	{
		return string.Format("{0}: {1}", typeof(AssetType).Name, Path);
	}
}
