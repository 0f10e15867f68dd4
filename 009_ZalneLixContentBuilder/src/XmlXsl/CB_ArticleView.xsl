<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:template match="/ROOT/*[1]">
    <h1 class="Head"><xsl:value-of select="@Title" /></h1>
    <xsl:if test="@ImageUrl != ''"><img src="{@ImageUrl}" alt="" /></xsl:if>
    <!-- The article's own image (not a store item's): a path from the site root, saved with backslashes. -->
    <xsl:if test="@Image != '' and not(@IsStoreItem = '1')"><img src="{translate(@Image, '\', '/')}" alt="" /></xsl:if>
  </xsl:template>
</xsl:stylesheet>
