/*
 * A purchasable product with its store id, its Unity IAP product type and an Activate step.
 */
using UnityEngine.Purchasing;

public interface IIapProduct
{
    string Id { get; }
    ProductType Type { get; }
    void Activate();
}
