/*
 * Opens the help web page given by the inherited _helpWebPageId when clicked.
 */
using UnityEngine;


public class HelpWebPageBtCtrl :WebPageBtCtrl {
	void OnClick() {
		OpenWebPage(_helpWebPageId);
	}
}
