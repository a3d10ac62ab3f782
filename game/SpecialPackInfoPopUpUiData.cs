/*
 * Carries the package product to the special pack popup and passes that popup's UI id to the base
 * data.
 */
using static Entity;

public class SpecialPackInfoPopUpUiData : PopUpUiData
{
    public ECPackageProduct _eCPackageProduct;
    
    public SpecialPackInfoPopUpUiData (ECPackageProduct eCPackageProduct) 
	: base (UiId.PopUpUi_SpecialPackInfoPopUpUi)
    {
        this._eCPackageProduct = eCPackageProduct;
    }
}
