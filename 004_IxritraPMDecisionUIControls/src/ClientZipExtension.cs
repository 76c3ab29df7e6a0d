namespace Ixritra.PM.Decision.UIControls {
    using System;
    using System.IO;
    using System.Web.Services.Protocols;
    using Ixritra.PM.Diagnostics;
    using System.Configuration;
    using Ixritra.PM.Decision.UIControls.DWebService;


    /// <summary>
    /// Client-side SOAP extension. It sends the client's compression settings to the server in a
    /// header, compresses the outgoing body section between the body tags, and expands a reply body
    /// that begins with the zipped marker.
    /// </summary>
    public class ClientZipSoapExtension : SoapExtension {

        private const string SoapMessageBodyStartTag = "<soap:Body>";
        private const string SoapMessageBodyEndTag = "</soap:Body>";

        /// <summary>
        /// Used only when the config file gives no valid Decision_MinimumBodyLengthToCompress
        /// value.
        /// </summary>
        private const int DefaultMinimumBodyLengthToCompress = 2000;

        /// <summary>
        /// Sent to the server as the header's CompressionVersion, and also used as the index into
        /// Zipper.ZippedTagBytes to pick the marker written and checked here. Both uses must agree.
        /// </summary>
        private const int CompressionVersionToUse = 1;

        #region Private variables

        /// <summary>
        /// _compressionRequested holds whether the outgoing message is to be 
        /// compressed; it is taken from the compression header built before 
        /// serialization when that header carries the setting.
        /// </summary>
        private bool _compressionRequested = true;

        /// <summary>
        /// _aggressivenessLevel holds how hard to 'try to compress'; it is 
        /// taken from the compression header built before serialization when 
        /// that header carries the setting.
        /// </summary>
        private int _aggressivenessLevel = 6;

        /// <summary>
        /// _minimumBodyLengthToCompress holds how big the body section of a 
        /// SOAP message must be before it is worth compressing; it is taken 
        /// from the compression header built before serialization when that 
        /// header carries the setting.
        /// </summary>
        private int _minimumBodyLengthToCompress = DefaultMinimumBodyLengthToCompress;


        // These _oldStream and _newStream fields hold the stream given to the
        // ChainStream method and the in-memory stream handed back from it.
        private Stream _oldStream;
        private MemoryStream _newStream;

        /// <summary>
        /// The tags are matched as raw bytes. A body tag with another prefix, or with attributes or
        /// whitespace inside it, is not found, and the message then passes through unchanged.
        /// </summary>
        private byte[] SoapMessageBodyStartTagUTF8ByteArray = 
            new byte[] { /* <soap:Body>       */ 
                          (byte) '<', (byte) 's', (byte) 'o', (byte) 'a',
                          (byte) 'p', (byte) ':', (byte) 'B', (byte) 'o',
                          (byte) 'd', (byte) 'y', (byte) '>' };

        private byte[] SoapMessageBodyEndTagUTF8ByteArray = 
            new byte[] { /* </soap:Body>      */
                          (byte) '<', (byte) '/', (byte) 's', (byte) 'o',
                          (byte) 'a', (byte) 'p', (byte) ':', (byte) 'B',
                          (byte) 'o', (byte) 'd', (byte) 'y', (byte) '>' };

        #endregion


        /// <summary>
        /// No per-method state is needed, because all settings are read from the config file in
        /// BeforeSerialize of each message.
        /// </summary>
        public override object GetInitializer(LogicalMethodInfo methodInfo, 
            SoapExtensionAttribute attribute) {
            return null;
        }

        public override object GetInitializer(Type WebServiceType) {
            return null;
        }

        public override void Initialize(object initializer) {
            // Not necessary.
        }

        /// <summary>
        /// Each stage traces and swallows its own exceptions, so a compression problem does not by
        /// itself abort the web method call.
        /// </summary>
        public override void ProcessMessage(SoapMessage message) {
            switch (message.Stage) {
                // Before the message is serialized and sent from the client tier.
                case SoapMessageStage.BeforeSerialize:
                    try {
                        AddCompressionHeader(message);
                    }
                    catch (Exception ex) {
                        TraceFormat.Exception("Error in Soap compression extension, client side, stage " +
                            "BeforeSerialize", ex);
                    }
                    break;

                // After the client serializes the method and before it is sent.
                case SoapMessageStage.AfterSerialize:
                    try {
                        CompressSoapWebMethodCall(message);
                    }
                    catch (Exception ex) {
                        TraceFormat.Exception("Error in Soap compression extension, client side, stage " +
                            "AfterSerialize", ex);
                    }
                    break;

                // Before the client deserializes the method.
                case SoapMessageStage.BeforeDeserialize:
                    try {
                        UncompressSoapWebMethodResponse(message);
                    }
                    catch (Exception ex) {
                        TraceFormat.Exception("Error in Soap compression extension, client side, stage " +
                            "BeforeDeserialize", ex);
                    }
                    break;

                // After the SOAP message is deserialized by the client.
                case SoapMessageStage.AfterDeserialize:
                    break;

                default:
                    // Only the four SoapMessageStage values are expected here.
                    throw new ApplicationException("Unrecognized SOAP message stage.");
            }
        }

        /// <summary>
        /// The framework calls this before any stage runs. The request is serialized into the
        /// memory stream so it can be rewritten before being copied to the real stream. On the
        /// reply side, the memory stream is filled from the real stream in BeforeDeserialize.
        /// </summary>
        public override System.IO.Stream ChainStream(System.IO.Stream stream) {
            // Record the parameters given so that I can use them later.
            _oldStream = stream;
            _newStream = new MemoryStream();
            return _newStream;
        }


        // This method adds a SOAP header containing the current client-side 
        // compression settings, which are to be used by the server to control 
        // whether and how it does compression of  return value.
        private void AddCompressionHeader(SoapMessage message) {
            CompressionHeader compressionHeader = new CompressionHeader();

            UpdateCompressionHeaderWithCompressionEnabledSettingFromConfigFile(compressionHeader);
            UpdateCompressionHeaderWithAggressivenessLevelSettingFromConfigFile(compressionHeader);
            UpdateCompressionHeaderWithMinimumBodyLengthToCompressFromConfigFile(compressionHeader);

            compressionHeader.CompressionVersion = CompressionVersionToUse;
            // This runs after the header is filled, so the request is compressed locally with the
            // same overrides the server receives.
            SetCompressionSettingsFromCompressionHeader(compressionHeader);

            message.Headers.Add(compressionHeader);
        }

        /// <summary>
        /// A field is overwritten only when the header's matching Use flag is set. Otherwise the
        /// field keeps its default: true, 6 and 2000. So requests are compressed by default even
        /// when the server is left to decide about replies.
        /// </summary>
        private void SetCompressionSettingsFromCompressionHeader(CompressionHeader compressionHeader) {
            if (compressionHeader.UseCompressionRequested) {
                _compressionRequested = compressionHeader.CompressionRequested;
            }
            if (compressionHeader.UseAggressivenessLevel) {
                _aggressivenessLevel = compressionHeader.AggressivenessLevel;
            }
            if (compressionHeader.UseMinimumBodyLengthToCompress) {
                _minimumBodyLengthToCompress = 
                    compressionHeader.MinimumBodyLengthToCompress;
            }
        }

        // This method will attempt to read the contents of a stream as though they are a 
        // serialized SOAP message, and will attempt to identify the start and end tags of 
        // the message's body section, and if a body section is found, will attempt to 
        // compress the data once it has been identified, and write the result to the stream.
        private void CompressSoapWebMethodCall(SoapMessage message) {
            // WriteTo copies the whole buffer whatever its Position, so the request goes out byte
            // for byte as serialized.
            if (!_compressionRequested) {
                // The client has configured this object to not attempt to compress
                // the message, so the contents are passed on unchanged.

                _newStream.WriteTo(_oldStream);

                return;
            }

            // The serializer leaves the position at the end, so rewind before reading the message
            // back.
            _newStream.Position = 0;
            int messageLength;
            // The byte array below is indexed by int, so a longer message is sent uncompressed.
            if (_newStream.Length > Int32.MaxValue) {
                HandleErrorDuringSoapMessageCompression(
                    "ClientZipSoapExtension.CompressSoapMessageBody: Compression of " + 
                    "SOAP messages greater than " + Int32.MaxValue + " bytes in length " + 
                    "is not supported.  The message will not be compressed.  " + 
                    "Method: " + message.MethodInfo.Name);
                return;
            }

            messageLength = (int) _newStream.Length;

            byte[] messageBytes = new byte[messageLength];

            int current = _newStream.ReadByte();
            int bytesRead = 0;
            while (current != -1) {
                messageBytes[bytesRead] = (byte) current;
                ++bytesRead;
                current = _newStream.ReadByte();
            }

            int bodyStartTagIndex = 
                ArrayFindMatchingSequence(messageBytes, SoapMessageBodyStartTagUTF8ByteArray, 0);

            if (bodyStartTagIndex < 0) {
                // If this was the case, there would be nothing in the message that could 
                // be considered compressable. This is possible.  There could be a case 
                // where there is an exception on the middle tier and nothing is passed 
                // back into the body.

                HandleErrorDuringSoapMessageCompression(
                    "ClientZipSoapExtension.CompressSoapMessageBody: " + 
                    "Couldn't find a body section start tag in the SOAP message.  " + 
                    "The message will not be compressed.  " + 
                    "Method: " + message.MethodInfo.Name);
                return;
            }

            // Move the index past the start tag to the first body byte. For example, a tag found
            // at 200 with its 11 bytes gives 211.
            bodyStartTagIndex += SoapMessageBodyStartTagUTF8ByteArray.Length;

            // Searching backwards from the final byte finds the last end tag, so the body runs up
            // to the envelope's closing tag.
            int bodyEndTagIndex = 
                ArrayFindLastMatchingSequence(messageBytes, SoapMessageBodyEndTagUTF8ByteArray, 
                messageBytes.Length - 1);

            if (bodyEndTagIndex < 0) {
                HandleErrorDuringSoapMessageCompression(
                    "ClientZipSoapExtension.CompressSoapMessageBody: " + 
                    "Couldn't find a body section end tag in the SOAP message.  " + 
                    "The message will not be compressed.  " + 
                    "Method: " + message.MethodInfo.Name);
                return;
            }

            // For example, a body start of 211 and an end tag at 2611 give 2400 bytes. That is at
            // least the default 2000, so the body is compressed.
            int lengthOfBodySection = bodyEndTagIndex - bodyStartTagIndex;

            if (lengthOfBodySection < 0) {
                HandleErrorDuringSoapMessageCompression(
                    "ClientZipSoapExtension.CompressSoapMessageBody: " + 
                    "A body section end tag unexpectedly appeared before a body " + 
                    "section start tag in the SOAP message.  " + 
                    "The message will not be compressed.  " + 
                    "Method: " + message.MethodInfo.Name);
                return;
            }

            // Zero or a negative configured minimum means every body found is compressed.
            if (lengthOfBodySection < _minimumBodyLengthToCompress) {
                _newStream.WriteTo(_oldStream);
                return;
            }

            // If we have gotten past all of the above checks, it should be safe to do the 
            // compression.

            Zipper zipper = new Zipper();
            byte[] compressedBytes = 
                zipper.Zip(messageBytes, _aggressivenessLevel, 
                           bodyStartTagIndex, lengthOfBodySection);

            // The output is the envelope through the start tag, then the versioned zipped marker,
            // then the compressed body, then everything from the end tag on. The reply side checks
            // for that marker at the first body byte.
            _oldStream.Write(messageBytes, 0, bodyStartTagIndex);
            _oldStream.Write(Zipper.ZippedTagBytes[CompressionVersionToUse], 0, 
                Zipper.ZippedTagBytes[CompressionVersionToUse].Length);
            _oldStream.Write(compressedBytes, 0, compressedBytes.Length);
            compressedBytes = null;
            _oldStream.Write(messageBytes, bodyEndTagIndex, messageLength - bodyEndTagIndex);
            messageBytes = null;
        }

        /// <summary>
        /// Errors are traced only when a message is given. The buffered request is still sent
        /// uncompressed, so the call can go ahead.
        /// </summary>
        private void HandleErrorDuringSoapMessageCompression(string errorMessage) {
            if (errorMessage != null && errorMessage.Length > 0) {
                TraceFormat.Error(errorMessage);
            }

            _newStream.WriteTo(_oldStream);
        }


        // This method will attempt to decompress a SOAP Body section if the zipped 
        // tag is found at the start of it.  

        // This should really only work for SOAP messages formed using the default SOAP 
        // settings, because the body section start and end tags are searched for as 
        // fixed UTF8 byte sequences.
        private void UncompressSoapWebMethodResponse(SoapMessage message) {

            // The reply length is not known ahead of time, so it is read in chunks into a buffer
            // that doubles while each read fills it.
            BinaryReader reader = new BinaryReader(_oldStream);
            byte[] readBytes = reader.ReadBytes(4096);
            int bytesRead = readBytes.Length;
            int bytesLeftToRead = 4096 - bytesRead;

            // The loop continues only while the last read exactly filled the buffer. For example,
            // 4096 read gives an 8192-byte buffer. If the next read returns 1000, bytesRead is
            // 5096 and the last 3096 bytes stay unused. The buffer can therefore be longer than
            // bytesRead.
            while (bytesLeftToRead == 0) {
                byte[] newArray = new byte[bytesRead * 2];

                // Copy the old read bytes to the new array.
                readBytes.CopyTo(newArray, 0);

                readBytes = newArray;

                // Read another chunk from the stream.
                byte[] addBytes = reader.ReadBytes(bytesRead);

                // Copy the newly read bytes to the end of the array.
                addBytes.CopyTo(readBytes, bytesRead);

                bytesRead += addBytes.Length;
                bytesLeftToRead = readBytes.Length - bytesRead;
            }

            // Drop the unused tail, so only the bytes read are passed on.
            Array.Resize(ref readBytes, bytesRead);

            // This is needed before searching, because the search throws when startIndex is not
            // below the array length, and 0 is not below 0.
            if (readBytes.Length == 0) {
                HandleErrorDuringSoapMessageDecompression(readBytes, 
                    "ClientZipSoapExtension.UncompressSoapWebMethodResponse: " + 
                    "The SOAP message is unexpectedly empty.");
                return;
            }

            int bodyStartTagIndex = 
                ArrayFindMatchingSequence(readBytes, SoapMessageBodyStartTagUTF8ByteArray, 0);

            // A reply with no body start tag is passed on as is, with no trace.
            if (bodyStartTagIndex < 0) {
                HandleErrorDuringSoapMessageDecompression(readBytes, null);
                return;
            }

            bodyStartTagIndex += SoapMessageBodyStartTagUTF8ByteArray.Length;

            // The search starts at the last filled byte, so the unused tail of the buffer is not
            // scanned.
            int bodyEndTagIndex = 
                ArrayFindLastMatchingSequence(readBytes, SoapMessageBodyEndTagUTF8ByteArray, 
                bytesRead - 1);

            if (bodyEndTagIndex < 0) {
                HandleErrorDuringSoapMessageDecompression(readBytes, 
                    "ClientZipSoapExtension.UncompressSoapWebMethodResponse: " + 
                    "A body section start tag was found, but a body section end " + 
                    "tag was unexpectedly not found.  The SOAP message will not be " + 
                    "uncompressed.");
                return;
            }

            int lengthOfBodySection = bodyEndTagIndex - bodyStartTagIndex;

            if (lengthOfBodySection < 0) {
                HandleErrorDuringSoapMessageDecompression(readBytes, 
                    "ClientZipSoapExtension.UncompressSoapWebMethodResponse: " + 
                    "A body section end tag unexpectedly appeared before a body " + 
                    "section start tag in the SOAP message.  The message will not be " + 
                    "uncompressed.");
                return;
            }

            // The body counts as zipped only if it is at least as long as the marker and begins
            // with it byte for byte.
            bool zipped = true;
            if (lengthOfBodySection < Zipper.ZippedTagBytes[CompressionVersionToUse].Length) {
                zipped = false;
            }
            for (int i = 0; i < Zipper.ZippedTagBytes[CompressionVersionToUse].Length; i++) {
                if (Zipper.ZippedTagBytes[CompressionVersionToUse][i] != 
                    readBytes[bodyStartTagIndex + i]) {
                    zipped = false;
                    break;
                }
            }

            // The raw reply is handed to the deserializer, rewound so it reads from the start.
            if (!zipped) {
                // There is nothing about us to unzip, so fast-forward back
                // to the beginning of the newStream;
                _newStream.Write(readBytes, 0, readBytes.Length);
                _newStream.Position = 0;
                return;
            }

            // The compressed data follows the marker, and its length excludes the marker. For
            // example, a body at 211 that is 1500 bytes long gives data at 211 plus the marker
            // length, running for 1500 minus that length.
            int positionOfZippedBytes =
                bodyStartTagIndex + Zipper.ZippedTagBytes[CompressionVersionToUse].Length;
            int zipLength = 
                lengthOfBodySection - Zipper.ZippedTagBytes[CompressionVersionToUse].Length;

            Zipper zipper = new Zipper();
            byte[] uncompressedBytes = zipper.Unzip(readBytes, positionOfZippedBytes, zipLength);

            // Create a new binary writer around the stream, in order to write bytes.
            BinaryWriter writer = new BinaryWriter(_newStream);
            // Write the start envelope of the message to the stream.
            writer.Write(readBytes, 0, bodyStartTagIndex);
            // Write the uncompressed body contents to the stream.
            writer.Write(uncompressedBytes);
            uncompressedBytes = null;
            // Write the end envelope of the message to the stream.
            writer.Write(readBytes, bodyEndTagIndex, bytesRead - bodyEndTagIndex);
            readBytes = null;
            // Flush before rewinding, so the whole rebuilt message is in the stream when the
            // deserializer starts at position 0.
            writer.Flush();

            _newStream.Position = 0;
        }

        /// <summary>
        /// The given bytes are handed on unchanged and rewound, so the reply can still be
        /// deserialized without decompression.
        /// </summary>
        private void HandleErrorDuringSoapMessageDecompression(byte[] messageBytes, 
            string errorMessage) {

            if (errorMessage != null && errorMessage.Length > 0) {
                TraceFormat.Error(errorMessage);
            }

            _newStream.Write(messageBytes, 0, messageBytes.Length);
            _newStream.Position = 0;
        }


        // This method will attempt to read the compression "let compression" setting 
        // from the app settings section of the client side .config file.
        private void UpdateCompressionHeaderWithCompressionEnabledSettingFromConfigFile(
            CompressionHeader header) 
        {

            try {
                string appSetting = 
                    ConfigurationManager.AppSettings["Decision_CompressionEnabled"];
                // A missing or empty setting leaves the Use flag false, so the server applies its
                // own setting. In that case the client keeps its default of compressing requests.
                if (appSetting == null || appSetting.Length < 1) {
                    // Do nothing, the value defaults to using the server's
                    // build-specified compression setting.
                    header.UseCompressionRequested = false;
                }
                else {
                    header.UseCompressionRequested = true;
                    // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other
                    // text throws FormatException, which is handled below.
                    header.CompressionRequested = Convert.ToBoolean(appSetting);
                }
            }
            catch (FormatException) {
                TraceFormat.Warning("From the Decision_CompressionEnabled setting in " + 
                    "the .config file, read an unexpected value, '" + 
                    ConfigurationManager.AppSettings["Decision_CompressionEnabled"] + 
                    "'.  'True' or 'False' was expected.  The server will use its own " + 
                    "setting to determine whether to perform compression.");
                header.UseCompressionRequested = false;
            }
            catch (Exception ex) {
                TraceFormat.Exception("An exception occurred trying to get the " + 
                    "Decision_CompressionEnabled setting from the .config file.  " + 
                    "The server will use its own setting to determine whether to " + 
                    "perform compression.", ex);
                header.UseCompressionRequested = false;
            }
        }

        // This method will attempt to read the "aggressiveness level" setting
        // from the app settings section of the client side .config file.
        // The aggressiveness level setting is an integer value that specifies 
        // how hard to "try to compress".  
        private void UpdateCompressionHeaderWithAggressivenessLevelSettingFromConfigFile(
            CompressionHeader header) 
        {

            try {
                string appSetting = 
                    ConfigurationManager.AppSettings["Decision_CompressionAggressivenessLevel"];
                if (appSetting == null || appSetting.Length < 1) {
                    header.UseAggressivenessLevel = false;
                }
                else {
                    header.UseAggressivenessLevel = true;
                    // There is no range check. Text outside the int range throws
                    // OverflowException, which the general handler catches.
                    header.AggressivenessLevel = Convert.ToInt32(appSetting);
                }
            }
            catch (FormatException) {
                TraceFormat.Warning("From the Decision_CompressionAggressivenessLevel " + 
                    "setting in the .config file, read an unexpected value, '" + 
                    ConfigurationManager.AppSettings["Decision_CompressionAggressivenessLevel"] + 
                    "'.  A numeric value was expected.  The server will use its own " + 
                    "aggressiveness level setting.");
                header.UseAggressivenessLevel = false;
            }
            catch (Exception ex) {
                TraceFormat.Exception("An exception occurred trying to get the " + 
                    "Decision_CompressionAggressivenessLevel setting from the .config file.  " + 
                    "The server will use its own aggressiveness level setting.", ex);
                header.UseAggressivenessLevel = false;
            }
        }

        // This method will attempt to read the "minimum body length to compress"
        // setting from the app settings section of the client side .config file.
        // The minimum body length to compress setting is an integer value that 
        // specifies the minimum size of a certain XmlSerialized body section 
        // (without any SOAP envelope) that indicates whether that section is 
        // worth compressing at all.
        private void UpdateCompressionHeaderWithMinimumBodyLengthToCompressFromConfigFile(
            CompressionHeader header) 
        {

            try {
                string appSetting =
                    ConfigurationManager.AppSettings["Decision_MinimumBodyLengthToCompress"];
                if (appSetting == null || appSetting.Length < 1) {
                    header.UseMinimumBodyLengthToCompress = false;
                }
                else {
                    // The value is parsed before the Use flag is set, so a failed parse never
                    // leaves the flag true.
                    int minimumBodyLengthToCompress = Convert.ToInt32(appSetting);
                    header.UseMinimumBodyLengthToCompress = true;
                    header.MinimumBodyLengthToCompress =
                        minimumBodyLengthToCompress;
                }
            }
            catch (FormatException) {
                TraceFormat.Warning("From the Decision_MinimumBodyLengthToCompress " + 
                    "setting in the .config file, read an unexpected value, '" + 
                    ConfigurationManager.AppSettings["Decision_MinimumBodyLengthToCompress"] + 
                    "'.  A numeric value was expected.  The server will use its own " + 
                    "minimum body length to compress setting.");
                header.UseMinimumBodyLengthToCompress = false;
            }
            catch (Exception ex) {
                TraceFormat.Exception("An exception occurred trying to get the " + 
                    "Decision_MinimumBodyLengthToCompress setting from the .config file.  " + 
                    "The server will use its own minimum body length to compress " + 
                    "setting.", ex);
                header.UseMinimumBodyLengthToCompress = false;
            }
        }

        // This function is used to locate unformatted UTF8 SOAP message body 
        // section begin and end tags (e.g. <soap:Body>...</soap:Body>) inside 
        // of a byte array that was last read from a stream.  It just does 
        // a simple linear search.
        private static int ArrayFindMatchingSequence(Array array, Array subArray, 
                int startIndex)
        {
            // The searched array must hold at least one element. The pattern must be non-empty,
            // because the inner loop reads its first element unconditionally.
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, 
                    "Must be at least 0.");
            }
            if (startIndex >= array.Length) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex, 
                    "Must be less than the size of the array to be searched.");
            }
            if (array.Rank > 1) {
                throw new ArgumentException("The array to be searched must be a 1-dimensional " +
                    "array.", "array");
            }
            if (subArray.Rank > 1) {
                throw new ArgumentException("The array to search for must be a 1-dimensional " + 
                    "array.", "subArray");
            }

            // Only start positions where the whole pattern fits are tried. The inner loop stops at
            // the first element whose boxed value differs.
            for (int currentIndex = startIndex; 
                  currentIndex <= (array.Length - subArray.Length);
                  ++currentIndex)
            {
                int j = 0;
                for (int i = currentIndex; 
                      array.GetValue(i).Equals(subArray.GetValue(j));
                      ++i)
                {
                    ++j;
                    if (j == subArray.Length) {
                        return currentIndex;
                    }
                }
            }
            return -1;
        }

        // This function is used to locate unformatted UTF8 SOAP message body 
        // section begin and end tags (e.g. <soap:Body>...</soap:Body>) inside 
        // of a byte array that was last read from a stream, searching backwards 
        // from the given index.
        private static int ArrayFindLastMatchingSequence(Array array, Array subArray,
                int startIndex)
        {
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex,
                    "Must be at least 0.");
            }
            if (startIndex >= array.Length) {
                throw new ArgumentOutOfRangeException("startIndex", startIndex,
                    "Must be less than the size of the array to be searched.");
            }
            if (array.Rank > 1) {
                throw new ArgumentException("The array to be searched must be a 1-dimensional " +
                    "array.", "array");
            }
            if (subArray.Rank > 1) {
                throw new ArgumentException("The array to search for must be a 1-dimensional " +
                    "array.", "subArray");
            }

            // Candidate positions are tried from startIndex downward, so the highest match at or
            // below startIndex is returned. The element-by-element compare still moves forward
            // from each candidate.
            for (int currentIndex = startIndex;
                  currentIndex >= 0;
                  --currentIndex)
            {
                int j = 0;
                for (int i = currentIndex;
                      array.GetValue(i).Equals(subArray.GetValue(j));
                      ++i)
                {
                    ++j;
                    if (j == subArray.Length) {
                        return currentIndex;
                    }
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Put this on a proxy method to run the extension for that call. Priority orders it among the
    /// other SOAP extensions on the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ClientZipSoapExtensionAttribute : SoapExtensionAttribute {
        private int _priority;

        public override Type ExtensionType {
            get {
                return typeof(ClientZipSoapExtension);
            }
        }

        public override int Priority {
            get {
                return _priority;
            }
            set {
                _priority = value;
            }
        }
    }
}
