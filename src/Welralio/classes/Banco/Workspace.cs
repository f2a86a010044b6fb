/*
 * Holds a workspace's id, type, description and covenant list, along with a webhook URL and two
 * webhook flags, all supplied together through the constructor. Only id, type, description and
 * covenants have public properties; the URL and both flags stay in private fields.
 */
using System;
using System.Collections.Generic;

namespace Welralio.classes.Banco
{
    public class Workspace
    {

        public class Convenios

        {

            public string code { get => Code; set => Code = value; }
            /// <summary>
            /// Starts as an empty string, so a new Convenios has a non-null code.
            /// </summary>
            private string Code = "";
        }

        private string Id;
        private string Type;
        private string Description;
        private List<Convenios> Covenants;
        private string WebhookURL;
        private bool BankSlipBillingWebhookActive;
        private bool PixBillingWebhookActive;

        public Workspace(string id, string type, string description, List<Convenios> covenants, string webhookURL, bool bankSlipBillingWebhookActive, bool pixBillingWebhookActive)
        {
            this.Id = id;
            this.Type = type;
            this.Description = description;
            // The list is stored by reference, so later changes to the caller's list show up here.
            this.Covenants = covenants;
            this.WebhookURL = webhookURL;
            this.BankSlipBillingWebhookActive = bankSlipBillingWebhookActive;
            this.PixBillingWebhookActive = pixBillingWebhookActive;
        }


        public string id { get => Id; set => Id = value; }
        public string type { get => Type; set => Type = value; }

        public string description { get => Description; set => Description = value; }

        public List<Convenios> covenants { get => Covenants; set => Covenants = value; }

    }
}
