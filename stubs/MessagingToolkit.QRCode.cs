// Substitui a biblioteca MessagingToolkit.QRCode (não servida por registro): por ora só os namespaces que
// src/Welralio/Welralio/classes/sql_padrao.cs importa (nada deles é usado ali).
namespace MessagingToolkit.QRCode.Codec { }
namespace MessagingToolkit.QRCode.Codec.Data { }
