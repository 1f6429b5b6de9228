/*
 * Methods an in-app purchase backend provides: capability checks, Init and Quit, and LoadProducts
 * and Purchase, which each take a completion callback and a string error callback.
 */
using Boo.Lang;

public interface IAP
{
    bool CanMakePayments();

    bool HasTransaction();

    void Init(CompilerGenerated.StringHandler acquire_function);

    void Quit();

    void LoadProducts(Boo.Lang.List product_identifiers, CompilerGenerated.ProductsLoadedCallback complete_handler, CompilerGenerated.StringHandler error_handler);

    void ClearLoadProductsCallbacks();

    void Purchase(string product_identifier, CompilerGenerated.PurchaseCompletedCallback complete_handler, CompilerGenerated.StringHandler error_handler);
}
