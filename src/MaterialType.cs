public enum MaterialType
{
	Body,
	Teeth,
}
