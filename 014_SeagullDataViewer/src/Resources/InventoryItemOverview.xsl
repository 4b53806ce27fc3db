<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <!-- The overview of an inventory event: InventoryEvent as XmlSerializer writes it, turned into HTML.
       No encoding is declared: the details pane hands the text over as UTF-16. -->
  <xsl:output method="html"/>
  <xsl:template match="/InventoryEvent">
    <html>
      <body>
        <h3><xsl:value-of select="Text"/></h3>
        <table>
          <xsl:for-each select="*">
            <tr><td><xsl:value-of select="name()"/></td><td><xsl:call-template name="value"/></td></tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
  <!-- A value; for a row it refers to, that row's description or name. -->
  <xsl:template name="value">
    <xsl:choose>
      <xsl:when test="*"><xsl:value-of select="*[contains(name(), 'Description') or name() = 'Name' or name() = 'Text'][1]"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="normalize-space(.)"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
