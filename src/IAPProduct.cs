/// <summary>
/// An empty serializable class; IapProductComparison orders two of these.
/// </summary>
[System.Serializable]
public class IAPProduct
{
}
