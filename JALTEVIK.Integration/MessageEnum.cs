// This project names the error codes as MessageEnum.MessageError; the enum lives in the namespace
// JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum, which a using of XmlSchemas does not bring in.
global using MessageEnum = JALTEVIK.IntegrationInterface.XmlSchemas.MessageEnum;
