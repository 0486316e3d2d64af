<?xml version="1.0" encoding="utf-8"?>
<!-- Table of contents of an exported HTML site: one heading per index entry (H1 for the study,
     H2 for a folder, ...), a final entry links to its page T<page>.html; styles come from index.css. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/">
    <html>
      <head><link rel="stylesheet" type="text/css" href="index.css" /></head>
      <body><xsl:apply-templates select="IndexEntry" /></body>
    </html>
  </xsl:template>
  <xsl:template match="IndexEntry">
    <xsl:element name="{concat('H', @level + 1)}">
      <xsl:choose>
        <xsl:when test="@final = 'True'">
          <a href="T{@page}.html" target="page"><xsl:value-of select="Title" /></a>
        </xsl:when>
        <xsl:otherwise><xsl:value-of select="Title" /></xsl:otherwise>
      </xsl:choose>
    </xsl:element>
    <xsl:apply-templates select="IndexEntry" />
  </xsl:template>
</xsl:stylesheet>
