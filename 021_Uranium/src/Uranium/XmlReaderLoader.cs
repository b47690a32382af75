/*
 * Loads one or more XmlReader sources into a single shared ParseResult and gathers their
 * validation messages. TryLoad creates a loader, passes each reader to AddReader in order, and
 * then reads the combined outcome through TryGetResult. The success flag is shared across all
 * readers. One failing reader marks the whole load as failed, while later readers are still
 * scanned and their messages are still collected.
 */
#region Namespace Inclusions

using System.Xml;
using System.Collections.Generic;

#endregion

namespace Uranium
{
    sealed class XmlReaderLoader
    {
        private readonly List<ValidationError> _messages = new List<ValidationError>();
        private readonly ParseResult _objectContract = new ParseResult();

        /// <summary>
        /// Starts true and is only ever cleared, by the AND in AddReader.
        /// </summary>
        private bool x_parsing_successful = true;        

        public XmlReaderLoader() { }

        public static bool TryLoad(IEnumerable<XmlReader> readers, out ParseResult objectData, out IEnumerable<ValidationError> messages)
        {
            Guard.acxj(readers, StringDecoder.GetString(-681977485));

            var dataLoaded = new XmlReaderLoader();

            int readerNo = 0;

            foreach(var reader in readers)
            {
                readerNo++;

                // A null reader ends the load at once. Messages from readers already processed are
                // dropped in favour of this single error.
                if (reader == null)
                {
                    objectData = null;
                    messages = new[] { new ValidationError(null, ErrorCodes.NullXmlReader, ErrorMessages.ajpk()) };
                    return false;
                }
                
                try
                {
                    dataLoaded.AddReader(reader);
                }
                catch (XmlException exception)
                {
                    objectData = null;
                    // The line and position of the XmlException become the error's context.
                    messages = new[] { new ValidationError(new Context(exception.LineNumber, exception.LinePosition), ErrorCodes.XmlError, exception.Message) };
                    return false;
                }

            }
            
            // readerNo counts every reader seen, so this branch is reached only for an empty
            // sequence.
            if (readerNo == 0)
            {
                objectData = null;
                messages = new[] { new ValidationError(null, ErrorCodes.NoReadersProvided, ErrorMessages.ajpj()) };
                return false;
            }

            // The collected messages are returned even when the load fails. Only objectData is
            // cleared in that case.
            var thereWereMessages = dataLoaded.TryGetResult(out objectData, out messages);

            if (!thereWereMessages)
            {
                objectData = null;
            }

            return thereWereMessages;
        }

        public bool AddReader(XmlReader reader)
        {                        
            // A reader without a base URI gets an empty source id.
            string sourceId = reader.BaseURI ?? string.Empty;

            var xmlReader = new ReaderScanner(sourceId, reader);
            xmlReader.ailp();
            // Example: if aili returns true for the first reader, the flag becomes false. It then
            // stays false even when later readers' aili returns false.
            x_parsing_successful &= !xmlReader.aili();
            _messages.AddRange(xmlReader.ailn());

            if (xmlReader.adha() != null)
            {
                _objectContract.ika(xmlReader.adha().xxh());
            }

            return x_parsing_successful;
        }

        public bool TryGetResult(out ParseResult objectData, out IEnumerable<ValidationError> messages)
        {
            objectData = _objectContract;
            messages = _messages;

            return x_parsing_successful;
        }
    }
}
