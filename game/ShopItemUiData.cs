/// <summary>
/// Carries the category the shop item screen opens on, defaulting to the recommended view, and ties
/// each category button to its filter.
/// </summary>
public class ShopItemUiData : IUiData {
    public ShopItemCategoryView   _categoryView;
    
    public ShopItemUiData(ShopItemCategoryView categoryView = ShopItemCategoryView.RecommandView) {
        _categoryView = categoryView;
    }
    
}


// --- ShopItemContentsUiData
public class ShopItemContentsUiData : ButtonContentsUiData {
    /// <summary>
    /// CalcCategoryView switches on this to choose the filter.
    /// </summary>
    public ShopItemCategoryView _shopItemCategoryView { get; private set; }

    public ShopItemContentsUiData(ShopItemCategoryView shopItemCategoryView,
                                  string capId) : base(capId, true) {
        _shopItemCategoryView = shopItemCategoryView;
    }

    
}
