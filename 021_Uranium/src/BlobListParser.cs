/*
 * Parses a blob listing XML stream in one forward pass that runs lazily. CreateEnumerator walks
 * the document. Each header element fills a cached field, sets that field's completion flag and
 * then yields null. Each item element inside the list element yields one BlobItemEntity built from
 * its child properties, and each prefix-group element yields one BlobPrefixEntity. The Get methods
 * hand a field's flag to EnsureFieldAvailable before returning the cached value, and BuildResult
 * combines four of them into a BlobList. Header values and entries come from the same reader, so
 * reading either can move the position for the other.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using Microsoft.WindowsAzure.StorageClient;

/// <summary>
/// Reader to parse blob list XML
/// </summary>
internal sealed class BlobListParser : XmlReader<BlobEntity>
{
    /// <summary>
    /// Marker cached from the XML.
    /// </summary>
    private string marker;

    /// <summary>
    /// Set to true only after the marker element's content has been read; an absent marker, or one
    /// written as an empty element, never sets it.
    /// </summary>
    private bool markerComplete;

    /// <summary>
    /// Next Marker in list.
    /// </summary>
    private string nextMarker;

    private bool nextMarkerComplete;

    /// <summary>
    /// Each header value below pairs with a Complete flag that its Get method passes by reference
    /// to EnsureFieldAvailable.
    /// </summary>
    private string prefix;

    private bool prefixComplete;

    private int maxResults;

    private bool maxResultsComplete;

    private string delimiter;

    private bool delimiterComplete;

    /// <summary>
    /// Create a BlobListParser parsing XML from this stream.
    /// </summary>
    /// <param name="stream">Stream is disposed when this reader is disposed.</param>
    internal BlobListParser(Stream stream)
        : base(stream)
    {
    }

    /// <summary>
    /// Each getter ensures its field is available before returning it, so building the result can
    /// advance the shared reader. The max results value is always wrapped as a non-null int, and
    /// the listing details are fixed to None.
    /// </summary>
    public BlobList BuildResult()
    {
        var previousDelimiter = this.GetDelimiter();
        var maxResultsCount = this.GetMaxResults();
        var previousPrefix = this.GetPrefix();
        var listContinuationToken = this.GetNextMarker();
        var result = new BlobList(previousDelimiter, new Nullable<int>(maxResultsCount), previousPrefix, ListingDetails.None)
        {
            NextMarker = listContinuationToken
        };
        return result;
    }

    /// <summary>
    /// Obtain an enumerator over all the blob results.
    /// </summary>
    /// <returns>Enumeration of blobs</returns>
    public IEnumerable<BlobEntity> EnumerateEntries()
    {
        return this.ReadObjects();
    }

    public string GetDelimiter()
    {
        this.EnsureFieldAvailable(ref this.delimiterComplete);
        return this.delimiter;
    }

    /// <summary>
    /// BlobMarker cached in the XML.
    /// </summary>
    /// <returns>String marker</returns>
    public string GetMarker()
    {
        this.EnsureFieldAvailable(ref this.markerComplete);
        return this.marker;
    }

    public string GetPrefix()
    {
        this.EnsureFieldAvailable(ref this.prefixComplete);
        return this.prefix;
    }

    public int GetMaxResults()
    {
        this.EnsureFieldAvailable(ref this.maxResultsComplete);
        return this.maxResults;
    }

    public string GetNextMarker()
    {
        this.EnsureFieldAvailable(ref this.nextMarkerComplete);
        return this.nextMarker;
    }

    protected override IEnumerable<BlobEntity> CreateEnumerator()
    {
        bool readNext = true;

        // Read is skipped when the previous step used a ReadElementContentAs call, because those
        // calls leave the reader on the node after the element's end tag. Calling Read again would
        // step over that node, which may be the next header element.
        while (!readNext || this.XmlReader.Read())
        {
            readNext = true;
            // Text, end tags and self-closing elements are passed over, so a header written as an
            // empty element leaves its value and flag unset.
            if (this.XmlReader.NodeType != XmlNodeType.Element || this.XmlReader.IsEmptyElement)
            {
                continue;
            }

            string elementName = this.XmlReader.Name;
            if (elementName == StringDecoder.GetString(-682088378))
            {
                // The value is stored and its flag set before the null is yielded, so the
                // enumeration pauses as soon as the field is ready; the null carries no entry.
                readNext = false;
                this.prefix = this.XmlReader.ReadElementContentAsString();
                this.prefixComplete = true;
                yield return null;
            }
            else if (elementName == StringDecoder.GetString(-682088362))
            {
                readNext = false;
                this.marker = this.XmlReader.ReadElementContentAsString();
                this.markerComplete = true;
                yield return null;
            }
            else if (elementName == StringDecoder.GetString(-682097790))
            {
                readNext = false;
                this.nextMarker = this.XmlReader.ReadElementContentAsString();
                this.nextMarkerComplete = true;
                yield return null;
            }
            else if (elementName == StringDecoder.GetString(-682088415))
            {
                readNext = false;
                // ReadElementContentAsInt throws if the element's content can't be read as an
                // integer.
                this.maxResults = this.XmlReader.ReadElementContentAsInt();
                this.maxResultsComplete = true;
                yield return null;
            }
            else if (elementName == StringDecoder.GetString(-682088400))
            {
                readNext = false;
                this.delimiter = this.XmlReader.ReadElementContentAsString();
                this.delimiterComplete = true;
                yield return null;
            }
            else if (elementName == StringDecoder.GetString(-682088445))
            {
                // Inside the list element, nodes are read one at a time. Item and prefix-group
                // elements are consumed whole, and the list's closing tag ends this loop.
                while (this.XmlReader.Read())
                {
                    if (this.XmlReader.NodeType == XmlNodeType.Element && !this.XmlReader.IsEmptyElement && this.XmlReader.Name == StringDecoder.GetString(-682091406))
                    {
                        // All properties are reset for each item, so a value from an earlier item
                        // can't carry over; a property missing from the XML keeps its null.
                        string url = null;
                        DateTime? lastModified = null;
                        string etag = null;
                        string entityName = null;
                        long? length = null;
                        string contentType = null;
                        string contentEncoding = null;
                        string contentLanguage = null;
                        string contentHash = null;
                        BlobType? blobType = null;
                        LeaseStatus? leaseStatus = null;
                        DateTime? lastCopyTime = null;
                        NameValueCollection metadata = null;
                        BlobAttributes attributes = null;
                        bool readNextProperty = true;

                        // This loop follows the same skip-Read rule as the outer loop.
                        // Unrecognised property elements are stepped into node by node, and their
                        // text is ignored.
                        while (!readNextProperty || this.XmlReader.Read())
                        {
                            readNextProperty = true;

                            if (this.XmlReader.NodeType == XmlNodeType.Element && !this.XmlReader.IsEmptyElement)
                            {
                                string propertyName = this.XmlReader.Name;
                                if (propertyName == StringDecoder.GetString(-682088210))
                                {
                                    url = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088203))
                                {
                                    lastModified = HttpDate.Parse(this.XmlReader.ReadElementContentAsString());
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088231))
                                {
                                    etag = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-681976186))
                                {
                                    entityName = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-681985995))
                                {
                                    // Length is read as a long; a missing length becomes 0 through
                                    // GetValueOrDefault when the attributes are built.
                                    length = this.XmlReader.ReadElementContentAsLong();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-681984126))
                                {
                                    contentType = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088262))
                                {
                                    contentEncoding = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088317))
                                {
                                    contentLanguage = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088300))
                                {
                                    contentHash = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-682088070))
                                {
                                    string typeValue = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                    // A type string that matches neither branch leaves blobType
                                    // null, which later becomes the default BlobType value.
                                    if (typeValue == StringDecoder.GetString(-682093899))
                                    {
                                        blobType = BlobType.BlockBlob;
                                    }
                                    else if (typeValue == StringDecoder.GetString(-682093916))
                                    {
                                        blobType = BlobType.PageBlob;
                                    }
                                }
                                else if (propertyName == StringDecoder.GetString(-682088117))
                                {
                                    string leaseValue = this.XmlReader.ReadElementContentAsString();
                                    readNextProperty = false;
                                    // A lease string that matches neither branch leaves
                                    // leaseStatus null, which later becomes the default
                                    // LeaseStatus value.
                                    if (leaseValue == StringDecoder.GetString(-681854590))
                                    {
                                        leaseStatus = LeaseStatus.Locked;
                                    }
                                    else if (leaseValue == StringDecoder.GetString(-681854563))
                                    {
                                        leaseStatus = LeaseStatus.Unlocked;
                                    }
                                }
                                else if (propertyName == StringDecoder.GetString(-682088220))
                                {
                                    lastCopyTime = HttpDate.Parse(this.XmlReader.ReadElementContentAsString());
                                    readNextProperty = false;
                                }
                                else if (propertyName == StringDecoder.GetString(-681985184))
                                {
                                    // The metadata subtree is handed to MetadataParser on the same
                                    // reader, and, as for the other properties, no extra Read
                                    // follows.
                                    metadata = MetadataParser.ParseMetadata(this.XmlReader);
                                    readNextProperty = false;
                                }
                            }
                            else if (this.XmlReader.NodeType == XmlNodeType.EndElement && this.XmlReader.Name == StringDecoder.GetString(-682091406))
                            {
                                // The etag is reformatted only when it has text; a null or empty
                                // etag is stored unchanged.
                                if (!string.IsNullOrEmpty(etag))
                                {
                                    etag = string.Format(StringDecoder.GetString(-682088027), etag);
                                }

                                // Attributes are built only when the item's closing tag is
                                // reached, after all its properties are known. If the stream ends
                                // first, attributes stays null and the entity below is still
                                // created with it.
                                attributes = new BlobAttributes();
                                attributes.Properties = new BlobProperties();
                                attributes.Properties.ContentEncoding = contentEncoding;
                                attributes.Properties.ContentLanguage = contentLanguage;
                                attributes.Properties.ContentMD5 = contentHash;
                                attributes.Properties.Length = length.GetValueOrDefault();
                                attributes.Properties.ContentType = contentType;
                                attributes.Properties.ETag = etag;
                                if (lastModified.HasValue)
                                {
                                    attributes.Properties.LastModifiedUtc = lastModified.Value;
                                }

                                // The url is split at the last occurrence of the separator string
                                // followed by the entity name. baseAddress keeps everything up to
                                // and including the character at nameIndex. The escaped name is
                                // then appended to its path.
                                int nameIndex = url.LastIndexOf(string.Concat(StringDecoder.GetString(-681983609), entityName));
                                string baseAddress = url.Substring(0, nameIndex + 1);
                                UriBuilder uriBuilder = new UriBuilder(baseAddress);
                                uriBuilder.Path += Uri.EscapeUriString(entityName);
                                // Anything after the name becomes the query, skipping one
                                // character. For a 30-character url with an 8-character name found
                                // at index 19, baseAddress has 20 characters. Since 20 + 8 = 28 <
                                // 30, the query is the text from index 29, and the character at
                                // index 28 is dropped.
                                if (baseAddress.Length + entityName.Length < url.Length)
                                {
                                    uriBuilder.Query = url.Substring(baseAddress.Length + entityName.Length + 1);
                                }

                                attributes.Uri = uriBuilder.Uri;
                                // A missing or unrecognised lease status falls back to the enum's
                                // default value.
                                attributes.Properties.LeaseStatus = leaseStatus.GetValueOrDefault();
                                if (lastCopyTime.HasValue)
                                {
                                    attributes.LastCopyTime = lastCopyTime.Value;
                                }

                                attributes.Properties.BlobType = blobType.GetValueOrDefault();
                                if (metadata != null)
                                {
                                    attributes.Metadata = metadata;
                                }

                                // The item is complete, so the property loop ends here. The reader
                                // stays on the item's end tag, which the list loop's next Read
                                // moves past.
                                break;
                            }
                        }

                        // One entity is yielded per item element, whether or not its properties
                        // were recognised.
                        var result = new BlobItemEntity(entityName, attributes);
                        yield return result;
                    }
                    else if (this.XmlReader.NodeType == XmlNodeType.Element && !this.XmlReader.IsEmptyElement && this.XmlReader.Name == StringDecoder.GetString(-682088417))
                    {
                        // A prefix-group entity takes only its name child, and all other children
                        // are ignored. It is yielded once its closing tag, or the end of the
                        // stream, is reached.
                        BlobPrefixEntity prefixEntity = new BlobPrefixEntity();
                        bool morePrefixes = true;

                        while (!morePrefixes || this.XmlReader.Read())
                        {
                            morePrefixes = true;

                            if (this.XmlReader.NodeType == XmlNodeType.Element && !this.XmlReader.IsEmptyElement)
                            {
                                if (this.XmlReader.Name == StringDecoder.GetString(-681976186))
                                {
                                    prefixEntity.Name = this.XmlReader.ReadElementContentAsString();
                                    morePrefixes = false;
                                }
                            }
                            else if (this.XmlReader.NodeType == XmlNodeType.EndElement && this.XmlReader.Name == StringDecoder.GetString(-682088417))
                            {
                                break;
                            }
                        }

                        yield return prefixEntity;
                    }
                    else if (this.XmlReader.NodeType == XmlNodeType.EndElement && this.XmlReader.Name == StringDecoder.GetString(-682088445))
                    {
                        // After Completed is set, only the list loop ends. The outer loop keeps
                        // reading, so header elements that come after the list are still parsed.
                        this.Completed = true;
                        break;
                    }
                }
            }
        }
    }
}
