/*
 * Fills a dialog's text with a fixed message picked by the dialog type set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
public class DialogReporter : MonoBehaviour
{
    public enum DIALOG_TYPE
    {
        CLEAR_DATA, MONEY_NOT_ENOUGHT
    }
    string contentOfReport;
    public DIALOG_TYPE typeSelected;
    public Text txtReported;
    void Start()
    {
        // Runs once in Start, so changing typeSelected afterwards does not update the text.
        switch (typeSelected)
        {
            case DIALOG_TYPE.CLEAR_DATA:
                contentOfReport = "Data cleaned!";
                txtReported.text = contentOfReport;
                break;
            case DIALOG_TYPE.MONEY_NOT_ENOUGHT:
                contentOfReport = "You have not enought of Gem!";
                txtReported.text = contentOfReport;
                break;
        }
    }


}
