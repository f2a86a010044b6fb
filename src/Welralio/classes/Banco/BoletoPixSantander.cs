/*
 * Groups, as mutable data with no behavior, the settings of one bank charge: covenant and NSU
 * codes, dates, nominal value, fine, interest, protest, write-off, payment and IOF settings, plus
 * nested types for payer, beneficiary, discount tiers, sharing entries and the key. Each public
 * camelCase property reads and writes a private field of the same name in PascalCase, with no
 * checks or conversions. Callers use the empty constructor and then set properties one by one, and
 * any member left unset stays null.
 */
using System;

namespace Welralio.classes.Banco
{
    public class BoletoPixSantander
    {

        /// <summary>
        /// Payer data: name, document type and number, and a postal address split into street,
        /// neighborhood, city, state and zip code, all free strings that are never checked for
        /// format.
        /// </summary>
        public class Pagador

        {
            private string Name;
            private string DocumentType;
            private string DocumentNumber;
            private string Address;
            private string Neighborhood;
            private string City;
            private string State;
            private string ZipCode;

            public string name { get => Name; set => Name = value; }
            public string documentType { get => DocumentType; set => DocumentType = value; }
            public string documentNumber { get => DocumentNumber; set => DocumentNumber = value; }
            public string address { get => Address; set => Address = value; }
            public string neighborhood { get => Neighborhood; set => Neighborhood = value; }
            public string city { get => City; set => City = value; }
            public string state { get => State; set => State = value; }
            public string zipCode { get => ZipCode; set => ZipCode = value; }

}

        /// <summary>
        /// Holds only name and document type and number, the same identity fields as Pagador but
        /// with no address.
        /// </summary>
        public class Beneficiario
        {
            private string Name;
            private string DocumentType;
            private string DocumentNumber;
            public string name { get => Name; set => Name = value; }
            public string documentType { get => DocumentType; set => DocumentType = value; }
            public string documentNumber { get => DocumentNumber; set => DocumentNumber = value; }
        }

        /// <summary>
        /// A type string plus up to three tiers, each in its own nested class of identical shape,
        /// so a Desconto1 cannot be assigned to discountTwo or discountThree.
        /// </summary>
        public class Desconto
        {
            private string Type;

            public class Desconto1
            {
                /// <summary>
                /// Kept as decimal, unlike the top-level amounts such as nominalValue and
                /// deductionValue, which are strings.
                /// </summary>
                private decimal Value;
                private string LimitDate;
                public decimal value { get => Value; set => Value = value; }
                public string limitDate { get => LimitDate; set => LimitDate = value; }
            }
            public class Desconto2
            {
                private decimal Value;
                private string LimitDate;
                public decimal value { get => Value; set => Value = value; }
                public string limitDate { get => LimitDate; set => LimitDate = value; }
            }
            public class Desconto3
            {
                private decimal Value;
                private string LimitDate;
                public decimal value { get => Value; set => Value = value; }
                public string limitDate { get => LimitDate; set => LimitDate = value; }
            }

            public string type { get => Type; set => Type = value; }
            /// <summary>
            /// These three are public fields rather than properties like the rest of this class,
            /// and stay null until a caller assigns them.
            /// </summary>
            public Desconto1 discountOne;
            public Desconto2 discountTwo;
            public Desconto3 discountThree;
        }
        /// <summary>
        /// The only type here whose constructor takes arguments, and it declares no parameterless
        /// constructor, so every sharing entry must be built with both a code and a value.
        /// </summary>
        public class Compartilhamento
        {
            private string Code;
            private string Value;

            public Compartilhamento(string codigo, string valor)
            {
                // Assigns through the properties, which store into the private fields Code and
                // Value.
                code = codigo;
                value = valor;
            }

            public string code { get => Code; set => Code = value; }
            public string value { get => Value; set => Value = value; }
        }
        /// <summary>
        /// Pairs a type string with the key value itself in dictKey.
        /// </summary>
        public class Chave
        {
            private string Type;
            private string DictKey;

            public string type { get => Type; set => Type = value; }
            public string dictKey { get => DictKey; set => DictKey = value; }
        }

        /// <summary>
        /// Backing field for environment; unlike the other fields, its name does not match its
        /// property.
        /// </summary>
        private string Ambiente;
        private string NsuCode;
        private string NsuDate;
        private string CovenantCode;
        private string BankNumber;
        private string ClientNumber;
        private string DueDate;
        private string IssueDate;
        private string ParticipantCode;
        /// <summary>
        /// Amounts, percentages and day counts from here on are strings, so whoever sets them
        /// decides their numeric format.
        /// </summary>
        private string NominalValue;
        private Pagador Payer;
        private Beneficiario Beneficiary;
        private string DocumentKind;
        private Desconto Discount;
        private string FinePercentage;
        private string FineQuantityDays;
        private string InterestPercentage;
        private string DeductionValue;
        private string ProtestType;
        private string ProtestQuantityDays;
        private string WriteOffQuantityDays;
        private string PaymentType;
        private string ParcelsQuantity;
        private string ValueType;
        private string MinValueOrPercentage;
        private string MaxValueOrPercentage;
        private string IofPercentage;
        /// <summary>
        /// Arrays are kept by reference, so later changes made through the caller's array also show
        /// up here.
        /// </summary>
        private Compartilhamento[] Sharing;
        private string TxId;
        private Chave Key;
        private string[] Messages;


        public string environment { get => Ambiente; set => Ambiente = value; }
        public string nsuCode { get => NsuCode; set => NsuCode = value; }
        public string nsuDate { get => NsuDate; set => NsuDate = value; }
        public string covenantCode { get => CovenantCode; set => CovenantCode = value; }
        public string bankNumber { get => BankNumber; set => BankNumber = value; }
        public string clientNumber { get => ClientNumber; set => ClientNumber = value; }
        public string dueDate { get => DueDate; set => DueDate = value; }
        public string issueDate { get => IssueDate; set => IssueDate = value; }
        public string participantCode { get => ParticipantCode; set => ParticipantCode = value; }
        public string nominalValue { get => NominalValue; set => NominalValue = value; }
        public Pagador payer { get => Payer; set => Payer = value; }
        public string documentKind { get => DocumentKind; set => DocumentKind = value; }
        public string finePercentage { get => FinePercentage; set => FinePercentage = value; }
        public string fineQuantityDays { get => FineQuantityDays; set => FineQuantityDays = value; }
        public string interestPercentage { get => InterestPercentage; set => InterestPercentage = value; }
        public string deductionValue { get => DeductionValue; set => DeductionValue = value; }
        public string protestType { get => ProtestType; set => ProtestType = value; }
        public string protestQuantityDays { get => ProtestQuantityDays; set => ProtestQuantityDays = value; }
        public string writeOffQuantityDays { get => WriteOffQuantityDays; set => WriteOffQuantityDays = value; }
        public string paymentType { get => PaymentType; set => PaymentType = value; }
        public string parcelsQuantity { get => ParcelsQuantity; set => ParcelsQuantity = value; }
        public string valueType { get => ValueType; set => ValueType = value; }
        public string minValueOrPercentage { get => MinValueOrPercentage; set => MinValueOrPercentage = value; }
        public string maxValueOrPercentage { get => MaxValueOrPercentage; set => MaxValueOrPercentage = value; }
        public string iofPercentage { get => IofPercentage; set => IofPercentage = value; }

        public string txId { get => TxId; set => TxId = value; }
        public Compartilhamento[] sharing { get => Sharing; set => Sharing = value; }
        public Beneficiario beneficiary { get => Beneficiary; set => Beneficiary = value; }
        public Desconto discount { get => Discount; set => Discount = value; }
        public Chave key { get => Key; set => Key = value; }
        public string[] messages { get => Messages; set => Messages = value; }

        /// <summary>
        /// Leaves every field at its default of null; callers fill the object through the
        /// properties afterwards.
        /// </summary>
        public BoletoPixSantander()
        {
        }
    }
}
