/*
 * Parses media-type header text into MediaType entries with their parameters, reads weighted token
 * lists to pick a text encoding, and checks protocol versions and status codes against fixed
 * tables. The parsers share an index passed by ref: each helper moves it past what it consumed, so
 * they must be called in header order (type/subtype, then ';' parameters, then ',' before the next
 * entry). Qualities are kept as integer thousandths, from 0 to 1000. Syntax errors raise
 * ParseException, but some character and literal checks raise ValidationException instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class HeaderParser {
    
    /// <summary>
    /// Accepts exactly one media type. Whitespace-only text yields zero entries and fails the same
    /// count check as a list would. The entry must pass MediaTypeRules.Validate before its full
    /// name and the separately captured parameter value (see ParseParameter) are handed out; the
    /// returned list holds the remaining parameters.
    /// </summary>
    internal static IList<KeyValuePair<string, string>> ParseSingle(string text, out string typeName, out string extraValue) {
        if (string.IsNullOrEmpty(text)) {
            throw new ParseException(Messages.MediaTypeEmpty());
        }
        IList<KeyValuePair<MediaType, string>> entries = ParseEntries(text);
        if (entries.Count != 1) {
            throw new ParseException(Messages.MultipleMediaTypes(text));
        }
        MediaType mediaType = entries[0].Key;
        MediaTypeRules.Validate(mediaType);
        typeName = mediaType.GetFullName();
        extraValue = entries[0].Value;
        return mediaType.GetParameters();
    }
    
    internal static string ToText(MediaType mediaType, Encoding encoding) {
        return mediaType.ToText(encoding);
    }
    
    /// <summary>
    /// Unlike ParseSingle, null or empty text returns null rather than throwing, while
    /// whitespace-only text returns an empty list.
    /// </summary>
    internal static IList<KeyValuePair<MediaType, string>> ParseList(string text) {
        if (string.IsNullOrEmpty(text)) {
            return null;
        }
        return ParseEntries(text);
    }
    
    /// <summary>
    /// The comparison is ordinal and case-insensitive, so culture never affects the result.
    /// </summary>
    internal static bool EqualsIgnoreCase(string first, string second) {
        return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
    }
    
    /// <summary>
    /// Behaves exactly like EqualsIgnoreCase; ParseParameter uses this one to spot the specially
    /// handled parameter name.
    /// </summary>
    internal static bool IsSameIgnoreCase(string first, string second) {
        return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
    }
    
    /// <summary>
    /// Picks an encoding in this order: the highest-quality usable token in acceptCharset, then the
    /// media type's own encoding, then defaultEncoding. For example, with token A at 500 and token
    /// B at 1000, B is tried first, and A is tried only if B names no known encoding.
    /// </summary>
    internal static Encoding SelectEncoding(string acceptCharset, MediaType mediaType, Encoding preferredEncoding, Encoding defaultEncoding) {
        Encoding encoding = null;
        if (!string.IsNullOrEmpty(acceptCharset)) {
            // Copying into a list runs the lazy parser to completion, so a malformed header throws
            // here before any token is tried.
            WeightedToken[] tokens = new List<WeightedToken>(ParseWeightedTokens(acceptCharset)).ToArray();
            // The sort is stable, so tokens with equal quality keep their header order.
            KeyValuePair<int, WeightedToken>[] sorted = SortHelper.StableSort(tokens, CompareByQuality);
            foreach (KeyValuePair<int, WeightedToken> entry in sorted) {
                WeightedToken token = entry.Value;
                // Quality 0 marks a refused token, so it is skipped.
                if (token.Quality > 0) {
                    // A token matching this fixed text (ignoring case) selects the caller's
                    // preferred encoding instead of being looked up by name.
                    if (string.Compare(StringDecoder.GetString(-681989361), token.Token, StringComparison.OrdinalIgnoreCase) == 0) {
                        encoding = preferredEncoding;
                        break;
                    }
                    encoding = TryGetEncoding(token.Token);
                    if (encoding != null) {
                        break;
                    }
                }
            }
        }
        // Fallback for when the header is absent or none of its tokens resolved.
        if (encoding == null) {
            encoding = mediaType.GetEncoding();
            if (encoding == null) {
                return defaultEncoding;
            }
        }
        return encoding;
    }
    
    /// <summary>
    /// Reads a quality value at index, stores it in thousandths and leaves index just past it. The
    /// leading digit must be 0 or 1, and up to three decimals may follow a dot; a fourth digit is
    /// left unread. Example: "0.5" reads 0, then 5 with scale 100, so 5 * 100 = 500. "1" gives
    /// 1000, and "1.5" gives 1500 and throws.
    /// </summary>
    internal static void ParseQuality(string text, ref int index, out int quality) {
        char digit = text[index++];
        switch (digit) {
        case '0':
            quality = 0;
            break;
        case '1':
            quality = 1;
            break;
        default:
            throw new ParseException(Messages.InvalidQualityDigit(text, digit));
        }
        if (index < text.Length && text[index] == '.') {
            index++;
            int scale = 1000;
            // Each accepted digit shifts the value one decimal place and divides scale by ten, so
            // scale reaches 1 after three digits and the loop stops.
            while (scale > 1 && index < text.Length) {
                int digitValue = DigitValue(text[index]);
                // A comma, space or tab ends the fraction; any other non-digit makes DigitValue
                // throw.
                if (digitValue < 0) {
                    break;
                }
                index++;
                scale /= 10;
                quality *= 10;
                quality += digitValue;
            }
            // Scales a short fraction up to thousandths: "0.12" becomes 12 * 10 = 120.
            quality *= scale;
            if (quality > 1000) {
                throw new ParseException(Messages.QualityTooLarge(quality / 1000, text));
            }
        } else {
            quality *= 1000;
        }
    }
    
    /// <summary>
    /// Rejects a missing version through ArgumentValidator, then accepts only one of six fixed
    /// strings, compared ordinally and so case-sensitively.
    /// </summary>
    internal static void ValidateProtocol(string version) {
        ArgumentValidator.CheckArgument(version, StringDecoder.GetString(-681989349));
        if (string.CompareOrdinal(version, StringDecoder.GetString(-681989140)) != 0
            && string.CompareOrdinal(version, StringDecoder.GetString(-681989126)) != 0
            && string.CompareOrdinal(version, StringDecoder.GetString(-681989131)) != 0
            && string.CompareOrdinal(version, StringDecoder.GetString(-681989183)) != 0
            && string.CompareOrdinal(version, StringDecoder.GetString(-681989155)) != 0
            && string.CompareOrdinal(version, StringDecoder.GetString(-681989206)) != 0) {
            throw new ValidationException(Messages.UnsupportedVersion(version));
        }
    }
    
    /// <summary>
    /// True only for the first of the strings that ValidateProtocol accepts.
    /// </summary>
    internal static bool IsDefaultProtocol(string version) {
        return string.CompareOrdinal(version, StringDecoder.GetString(-681989140)) == 0;
    }
    
    /// <summary>
    /// Maps each listed status code to its own fixed string. Any code not listed, such as 306 or
    /// any code outside the table, gets one shared fallback string.
    /// </summary>
    internal static string GetReasonPhrase(int statusCode) {
        switch (statusCode) {
        case 100:
            return StringDecoder.GetString(-681989216);
        case 101:
            return StringDecoder.GetString(-681989199);
        case 200:
            return StringDecoder.GetString(-681989217);
        case 201:
            return StringDecoder.GetString(-681989226);
        case 202:
            return StringDecoder.GetString(-681991072);
        case 203:
            return StringDecoder.GetString(-681991055);
        case 204:
            return StringDecoder.GetString(-681991083);
        case 205:
            return StringDecoder.GetString(-681991132);
        case 206:
            return StringDecoder.GetString(-681991160);
        case 300:
            return StringDecoder.GetString(-681991150);
        case 301:
            return StringDecoder.GetString(-681990917);
        case 302:
            return StringDecoder.GetString(-681990973);
        case 303:
            return StringDecoder.GetString(-681990945);
        case 304:
            return StringDecoder.GetString(-681990993);
        case 305:
            return StringDecoder.GetString(-681990980);
        case 307:
            return StringDecoder.GetString(-681991028);
        case 400:
            return StringDecoder.GetString(-681990805);
        case 401:
            return StringDecoder.GetString(-681990791);
        case 402:
            return StringDecoder.GetString(-681990834);
        case 403:
            return StringDecoder.GetString(-681990825);
        case 404:
            return StringDecoder.GetString(-681990873);
        case 405:
            return StringDecoder.GetString(-681990857);
        case 406:
            return StringDecoder.GetString(-681990882);
        case 407:
            return StringDecoder.GetString(-681990687);
        case 408:
            return StringDecoder.GetString(-681990715);
        case 409:
            return StringDecoder.GetString(-681990738);
        case 410:
            return StringDecoder.GetString(-681990721);
        case 411:
            return StringDecoder.GetString(-681990732);
        case 412:
            return StringDecoder.GetString(-681990754);
        case 413:
            return StringDecoder.GetString(-681990556);
        case 414:
            return StringDecoder.GetString(-681990587);
        case 415:
            return StringDecoder.GetString(-681990623);
        case 416:
            return StringDecoder.GetString(-681990644);
        case 417:
            return StringDecoder.GetString(-681990426);
        case 500:
            return StringDecoder.GetString(-681990451);
        case 501:
            return StringDecoder.GetString(-681990487);
        case 502:
            return StringDecoder.GetString(-681990477);
        case 503:
            return StringDecoder.GetString(-681990527);
        case 504:
            return StringDecoder.GetString(-681990289);
        case 505:
            return StringDecoder.GetString(-681990288);
        default:
            return StringDecoder.GetString(-681990313);
        }
    }
    
    /// <summary>
    /// The exception fallbacks make the returned encoding throw on unmappable characters rather
    /// than substitute them. An unknown name raises ArgumentException, which callers see as null.
    /// </summary>
    internal static Encoding TryGetEncoding(string name) {
        try {
            return Encoding.GetEncoding(name, new EncoderExceptionFallback(), new DecoderExceptionFallback());
        } catch (ArgumentException) {
            return null;
        }
    }
    
    /// <summary>
    /// Lazily splits a comma-separated token list and yields each token with its quality in
    /// thousandths. A token followed by end of text, or by a separator other than ';', gets 1000.
    /// Two tokens not parted by a comma fail: in "a b" the space ends token a, the whitespace is
    /// skipped, and b arrives while pendingParameter is still set.
    /// </summary>
    private static IEnumerable<WeightedToken> ParseWeightedTokens(string text) {
        bool pendingParameter = false;
        int position = 0;
        while (position < text.Length) {
            // Whitespace running to the end of the text ends the list, so trailing blanks are
            // accepted.
            if (SkipWhitespace(text, ref position)) {
                yield break;
            }
            if (text[position] == ',') {
                pendingParameter = false;
                position++;
                continue;
            }
            if (pendingParameter) {
                throw new ParseException(Messages.MissingSeparator(text));
            }
            int tokenStart = position;
            int tokenEnd = tokenStart;
            bool atEnd = ScanToken(text, ref tokenEnd);
            // A character that is neither a token character nor a comma leaves the scan empty, so
            // it is reported here.
            if (tokenEnd == position) {
                throw new ParseException(Messages.EmptyToken(text));
            }
            int nextPosition;
            int quality;
            if (atEnd) {
                quality = 1000;
                nextPosition = tokenEnd;
            } else {
                char current = text[tokenEnd];
                if (IsSeparator(current)) {
                    if (current == ';') {
                        // ExpectText throws unless the fixed marker follows the ';'. It returns
                        // true when the marker ends the text, which leaves no quality digit to
                        // read.
                        if (ExpectText(text, tokenEnd, StringDecoder.GetString(-681989327))) {
                            throw new ParseException(Messages.QualityValueMissing(text));
                        }
                        // Skips three characters past the token end, then reads the quality from
                        // there.
                        nextPosition = tokenEnd + 3;
                        ParseQuality(text, ref nextPosition, out quality);
                    } else {
                        quality = 1000;
                        nextPosition = tokenEnd;
                    }
                } else {
                    // A character that is neither a separator nor a token character, such as a
                    // control character or one above 126, cannot follow a token.
                    throw new ParseException(Messages.InvalidTokenCharacter(text));
                }
            }
            yield return new WeightedToken(text.Substring(tokenStart, tokenEnd - tokenStart), quality);
            pendingParameter = true;
            position = nextPosition;
        }
    }
    
    /// <summary>
    /// Reads entries until only whitespace remains. Each entry is a type/subtype followed by ';'
    /// parameters and closed by ',' or by end of text. parameters is reset after each entry so
    /// entries never share a list, and extraValue is declared per entry for the same reason.
    /// </summary>
    private static IList<KeyValuePair<MediaType, string>> ParseEntries(string text) {
        List<KeyValuePair<string, string>> parameters = null;
        List<KeyValuePair<MediaType, string>> result = new List<KeyValuePair<MediaType, string>>();
        int index = 0;
        while (!SkipWhitespace(text, ref index)) {
            string type, subtype;
            ParseTypeAndSubtype(text, ref index, out type, out subtype);
            string extraValue = null;
            while (!SkipWhitespace(text, ref index)) {
                if (text[index] == ',') {
                    index++;
                    break;
                }
                if (text[index] != ';') {
                    throw new ParseException(Messages.UnexpectedCharacter(text));
                }
                index++;
                // A trailing ';' with nothing after it ends the entry without adding a parameter.
                if (SkipWhitespace(text, ref index)) {
                    break;
                }
                ParseParameter(text, ref index, ref parameters, ref extraValue);
            }
            // An entry without parameters gets a null array, not an empty one.
            result.Add(new KeyValuePair<MediaType, string>(new MediaType(type, subtype, parameters == null ? null : parameters.ToArray()), extraValue));
            parameters = null;
        }
        return result;
    }
    
    /// <summary>
    /// Reads name=value at index and appends the pair to parameters, creating the list on first
    /// use; duplicate names are all kept. A parameter whose name matches a fixed text, ignoring
    /// case, is not stored in the list. It is returned through extraValue instead, and a later
    /// occurrence overwrites an earlier one.
    /// </summary>
    private static void ParseParameter(string text, ref int index, ref List<KeyValuePair<string, string>> parameters, ref string extraValue) {
        int start = index;
        bool atEnd = ScanToken(text, ref index);
        string name = text.Substring(start, index - start);
        if (name.Length == 0) {
            throw new ParseException(Messages.EmptyParameterName());
        }
        // A name that runs to the end of the text has no '=' and no value.
        if (atEnd) {
            throw new ParseException(Messages.MissingParameterValue(name));
        }
        if (text[index] != '=') {
            throw new ParseException(Messages.MissingParameterValue(name));
        }
        index++;
        string value = ReadParameterValue(name, text, ref index);
        if (IsSameIgnoreCase(StringDecoder.GetString(-681990339), name)) {
            extraValue = value;
            return;
        }
        if (parameters == null) {
            parameters = new List<KeyValuePair<string, string>>(1);
        }
        parameters.Add(new KeyValuePair<string, string>(name, value));
    }
    
    /// <summary>
    /// Reads type, '/', subtype at index. When ScanToken returns true, the type ran to the end of
    /// the text, so no '/' exists.
    /// </summary>
    private static void ParseTypeAndSubtype(string text, ref int index, out string type, out string subtype) {
        int start = index;
        if (ScanToken(text, ref index)) {
            throw new ParseException(Messages.TypeSlashMissing(text));
        }
        if (text[index] != '/') {
            throw new ParseException(Messages.TypeInvalidCharacter(text));
        }
        type = text.Substring(start, index - start);
        index++;
        int subtypeStart = index;
        // The subtype may run to the end of the text; the caller handles whatever follows it.
        ScanToken(text, ref index);
        if (index == subtypeStart) {
            throw new ParseException(Messages.SubtypeEmpty(text));
        }
        subtype = text.Substring(subtypeStart, index - subtypeStart);
    }
    
    /// <summary>
    /// Reads either a bare token or a quoted string at index and leaves index on the first
    /// character after it. Inside quotes, a backslash takes the next character literally, so the
    /// quoted text "a\"b" yields a"b. An unquoted value stops at the first non-token character and
    /// may be empty; a backslash or quote there throws.
    /// </summary>
    private static string ReadParameterValue(string name, string text, ref int index) {
        StringBuilder value = new StringBuilder();
        bool quoted = false;
        if (index < text.Length && text[index] == '"') {
            index++;
            quoted = true;
        }
        while (index < text.Length) {
            char current = text[index];
            if (current == '\\' || current == '"') {
                if (!quoted) {
                    throw new ParseException(Messages.UnquotedEscape(name));
                }
                index++;
                // The closing quote ends the value and clears quoted, so the check after the loop
                // passes.
                if (current == '"') {
                    quoted = false;
                    break;
                }
                if (index >= text.Length) {
                    throw new ParseException(Messages.EscapeAtEnd(name));
                }
                // The escaped character is appended as is, without the quoted-character check.
                current = text[index];
            } else {
                if (!quoted && !IsTokenChar(current)) {
                    break;
                }
                if (quoted && !IsValidQuotedChar(current)) {
                    throw new ParseException(Messages.InvalidQuotedCharacter(text, current, index));
                }
            }
            value.Append(current);
            index++;
        }
        // If quoted is still set here, the text ended before a closing quote.
        if (quoted) {
            throw new ParseException(Messages.UnterminatedQuote(name));
        }
        return value.ToString();
    }
    
    /// <summary>
    /// Printable ASCII 32 to 126, minus separators. Space and tab are separators, so they never
    /// occur inside a token.
    /// </summary>
    private static bool IsTokenChar(char c) {
        return c < 127 && c > 31 && !IsSeparator(c);
    }
    
    /// <summary>
    /// Rejects control characters below 32 except tab, and also 127; characters above 127 are
    /// allowed.
    /// </summary>
    private static bool IsValidQuotedChar(char c) {
        int code = c;
        if (code < 32 && c != ' ' && c != '\t' || code == 127) {
            return false;
        }
        return true;
    }
    
    private static bool IsSeparator(char c) {
        return c == '(' || c == ')' || c == '<' || c == '>' || c == '@' || c == ',' || c == ';' || c == ':' || c == '\\' || c == '"' || c == '/' || c == '[' || c == ']' || c == '?' || c == '=' || c == '{' || c == '}' || c == ' ' || c == '\t';
    }
    
    /// <summary>
    /// Advances index over token characters and returns true when it reached the end of the text,
    /// which callers read as nothing following the token.
    /// </summary>
    private static bool ScanToken(string text, ref int index) {
        while (index < text.Length && IsTokenChar(text[index])) {
            index++;
        }
        return index == text.Length;
    }
    
    /// <summary>
    /// char.IsWhiteSpace covers more characters than the space and tab that count as separators.
    /// Returns true at the end of the text.
    /// </summary>
    private static bool SkipWhitespace(string text, ref int index) {
        while (index < text.Length && char.IsWhiteSpace(text, index)) {
            index++;
        }
        return index == text.Length;
    }
    
    /// <summary>
    /// Returns the digit's value, or -1 for a character that may end a quality value, and throws
    /// for anything else.
    /// </summary>
    private static int DigitValue(char c) {
        if (c >= '0' && c <= '9') {
            return c - '0';
        }
        if (IsValueTerminator(c)) {
            return -1;
        }
        throw new ValidationException(Messages.InvalidQualityCharacter(c));
    }
    
    private static bool IsValueTerminator(char c) {
        return c == ',' || c == ' ' || c == '\t';
    }
    
    /// <summary>
    /// Compares ordinally at index and throws ValidationException on a mismatch. Returns true when
    /// the match ends exactly at the end of the text.
    /// </summary>
    private static bool ExpectText(string text, int index, string expected) {
        if (string.Compare(text, index, expected, 0, expected.Length, StringComparison.Ordinal) != 0) {
            throw new ValidationException(Messages.ExpectedText(expected, index, text));
        }
        return index + expected.Length == text.Length;
    }
    
    /// <summary>
    /// Orders higher quality first. Qualities stay within 0 to 1000, so the subtraction cannot
    /// overflow.
    /// </summary>
    private static int CompareByQuality(WeightedToken first, WeightedToken second) {
        return second.Quality - first.Quality;
    }
    
    /// <summary>
    /// A token paired with its quality in thousandths, as yielded by ParseWeightedTokens.
    /// </summary>
    private struct WeightedToken {
        
        internal readonly string Token;
        
        internal readonly int Quality;
        
        internal WeightedToken(string token, int quality) {
            Token = token;
            Quality = quality;
        }
    }
}
