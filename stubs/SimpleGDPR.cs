// Working replacement for SimpleGDPRConsent (the consent dialog package), written from
// PoliticaDePrivacidade's calls: ShowDialog puts the terms and their link in the scene as a dialog
// with an accept button ("Accept"); clicking it closes the dialog and calls the action once.
using UnityEngine;
using UnityEngine.UI;

namespace SimpleGDPRConsent
{
    public delegate void DialogClosedDelegate();

    public class TermsOfServiceDialog
    {
        internal string privacyPolicyLink;

        public TermsOfServiceDialog SetPrivacyPolicyLink(string link)
        {
            privacyPolicyLink = link;
            return this;
        }
    }

    public static class SimpleGDPR
    {
        public static void ShowDialog(TermsOfServiceDialog dialog, DialogClosedDelegate onDialogClosed)
        {
            var janela = new GameObject("Terms of Service");
            janela.AddComponent<Canvas>();
            janela.AddComponent<Text>().text = "Terms of Service and Privacy Policy: " + dialog.privacyPolicyLink;
            var aceitar = new GameObject("Accept");
            aceitar.transform.SetParent(janela.transform);
            bool fechado = false;
            aceitar.AddComponent<Button>().onClick.AddListener(() =>
            {
                if (fechado) return;
                fechado = true;
                janela.SetActive(false);
                Object.Destroy(janela);
                onDialogClosed();
            });
        }
    }
}
