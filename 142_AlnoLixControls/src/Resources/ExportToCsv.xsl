<?xml version="1.0" encoding="utf-8"?>
<!-- Shared strings as CSV (or tab-separated): a header line with the project id, the name caption and the
     languages, then one line per string with its id, name and one text per language. The values come
     already quoted from the export. With ShowEmptyRows false, strings without any text are left out. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>
  <xsl:param name="ShowEmptyRows" select="'true'"/>
  <xsl:param name="Delimeter" select="','"/>
  <xsl:template match="/SHAREDSTRINGS">
    <xsl:value-of select="@projectid"/>
    <xsl:value-of select="$Delimeter"/>
    <xsl:value-of select="HNAME"/>
    <xsl:for-each select="PROJECTLANGUAGES/PROJECTLANGUAGE">
      <xsl:value-of select="$Delimeter"/>
      <xsl:value-of select="@languagename"/>
    </xsl:for-each>
    <xsl:text>&#13;&#10;</xsl:text>
    <xsl:for-each select="SHAREDSTRING[$ShowEmptyRows = 'true' or LANGUAGE/STRING[. != '' and . != '&quot;&quot;']]">
      <xsl:value-of select="@sharedstringid"/>
      <xsl:value-of select="$Delimeter"/>
      <xsl:value-of select="NAME"/>
      <xsl:for-each select="LANGUAGE">
        <xsl:value-of select="$Delimeter"/>
        <xsl:value-of select="STRING"/>
      </xsl:for-each>
      <xsl:text>&#13;&#10;</xsl:text>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
