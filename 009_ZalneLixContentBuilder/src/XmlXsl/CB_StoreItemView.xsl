<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" omit-xml-declaration="yes" />
  <xsl:template match="/ROOT/*[1]">
    <h1 class="Head"><xsl:value-of select="@Title" /></h1>
    <div class="Normal"><xsl:value-of select="@Description" /></div>
  </xsl:template>
</xsl:stylesheet>
